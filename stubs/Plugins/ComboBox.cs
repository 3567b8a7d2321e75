// Stand-in for the ComboBox GUI script, written from Level.cs's calls: a button that opens a list of
// the entries; a pick selects one and closes the list. While the list is open every click belongs to
// the combo box, which isClicked() tells the buttons drawn before it.
using UnityEngine;

public class ComboBox
{
    Rect rect;
    GUIContent buttonContent;
    GUIContent[] listContent;
    bool open;
    int selectedItemIndex;

    public ComboBox(Rect rect, GUIContent buttonContent, GUIContent[] listContent, string buttonStyle, string boxStyle, GUIStyle listStyle)
    {
        this.rect = rect;
        this.buttonContent = buttonContent;
        this.listContent = listContent;
    }

    public int SelectedItemIndex { get { return selectedItemIndex; } }

    public bool isClicked() { return open; }

    public int Show()
    {
        if (GUI.Button(rect, buttonContent.text)) open = !open;
        if (!open) return selectedItemIndex;
        Rect list = new Rect(rect.x, rect.y + rect.height, rect.width, rect.height * listContent.Length);
        GUI.Box(list, "");
        Vector2 pointer = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        for (int i = 0; i < listContent.Length; i++)
        {
            Rect entry = new Rect(list.x, list.y + i * rect.height, rect.width, rect.height);
            GUI.Label(entry, listContent[i].text);
            if (Input.GetMouseButtonUp(0) && entry.Contains(pointer))
            {
                selectedItemIndex = i;
                buttonContent = listContent[i];
                open = false;
            }
        }
        return selectedItemIndex;
    }
}

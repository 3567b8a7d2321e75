using UnityEngine;

/// <summary>
/// Platform that moves along its right axis and reverses when it enters the Back or Forward trigger
/// object.
/// </summary>
public class MovingLaser : MonoBehaviour
{
    public GameObject Back;
    public GameObject Forward;
    public bool BackandForward;

    public float Moving;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject == Back)
        {
            BackandForward = true;
            Debug.Log("back");
        }
       if (col.gameObject == Forward)
        {
            BackandForward = false;
            Debug.Log("back");
        }


       }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!BackandForward)
        {
            // Translate defaults to local space, so Vector3.right is the platform's own right axis.
            transform.Translate(Vector3.right * -Moving * Time.deltaTime);

        }
        if (BackandForward )
        {
            transform.Translate(Vector3.right * Moving * Time.deltaTime);

        }

    }
}

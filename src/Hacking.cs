/*
 * Runs a timed hacking minigame drawn with GUITextures. Start builds circleNum concentric rings,
 * each with a draggable node, an end node and a firewall that orbits the ring. While enabled,
 * Update lets the player drag nodes around their ring; a node near its end node is placed, while
 * FireWallAI destroys any node its firewall touches. nodesPlaced reaching circleNum is a win and
 * nodesRemaning falling below circleNum is a loss. OnGUI shows the timer or the result, and on a
 * loss it clears everything and kills the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hacking : MonoBehaviour
{
    public static bool isHacking;

    /// <summary>
    /// Gates Update's game logic. It is cleared, together with the component's enabled flag, two
    /// seconds after a win.
    /// </summary>
    public bool _enabled;
    private GUISkin customSkin;
    /// <summary>
    /// Counts down each frame of play, and OnGUI shows it with two decimals.
    /// </summary>
    public float timeToComplete;
    /// <summary>
    /// Scale from the 1280x800 reference layout to the screen; every position below is in reference
    /// pixels times this.
    /// </summary>
    private Vector2 aspectRatio;



    public int circleNum;
    public GameObject[] hackingAssets;

    private GameObject node;
    private bool scaleup;
    private GameObject endNode;

    /// <summary>
    /// These lists run in parallel by ring: circles[i], nodes[i], endNodes[i] and firewalls[i]
    /// belong to ring i, and circleID indexes back into them.
    /// </summary>
    private List<GameObject> circles = new List<GameObject>();
    private List<FireWall> firewalls = new List<FireWall>();
    private List<GameObject> endNodes = new List<GameObject>();
    private List<Node> nodes = new List<Node>();


    /// <summary>
    /// nodesRemaning starts at circleNum and drops on each firewall hit, so a single hit ends play.
    /// </summary>
    private int nodesPlaced;
    private int nodesRemaning;
    private float winTimer;

    private bool animationPlay;

    private int randomAngle;

    /// <summary>
    /// Pulses between about 1 and 1.3 at one unit per second to enlarge the firewall icons.
    /// </summary>
    private float firewallScale = 1;

    void Start()
    {

        customSkin = Resources.Load("Textures/CustomSkin") as GUISkin;

        aspectRatio = new Vector2(Screen.width / 1280f, Screen.height / 800f);
        nodesRemaning = circleNum;

        for (int i = 0; i < circleNum; i++)
        {
            GameObject circle = Instantiate(hackingAssets[0], new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;

            circle.name = "Circle - " + (i + 1);
          
            circle.transform.parent = transform;
            // Ring i is 655 - 150*i reference pixels wide, centred on the layout. For example,
            // ring 1 is 505 wide, so its inset starts at (1280-505)/2 = 387.5 by (800-505)/2 =
            // 147.5, before scaling.
            circle.guiTexture.pixelInset = new Rect((1280-(655 - (i * 150)))/2*aspectRatio.x, (800 - (655 - (i * 150))) / 2 * aspectRatio.y, (655 - (i * 150)) *aspectRatio.x, (655 - (i * 150)) *aspectRatio.y);
            circles.Add(circle);

            node = Instantiate(hackingAssets[1], new Vector3(0, 0, 1), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            randomAngle = Random.Range(270, 270);
            // The node starts at 270 degrees, the bottom of its ring, because GUI pixel y grows
            // upward. The angle stored in Node only takes effect once the node is dragged.
            node.guiTexture.pixelInset = new Rect(PointOnCircle(circle.guiTexture.pixelInset.width / 2,randomAngle).x - 22.5f * aspectRatio.x, PointOnCircle(circle.guiTexture.pixelInset.width / 2, randomAngle).y - 22.5f * aspectRatio.y, 60 * aspectRatio.x, 60 * aspectRatio.y);
            node.transform.parent = transform;
            nodes.Add(new Node(node, i, Random.Range(0, 360)));
  



            randomAngle = Random.Range(90, 90);
             endNode = Instantiate(hackingAssets[2], new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            endNode.transform.parent = transform;
            // The end node sits at 90 degrees, the top of the ring, shifted by half of its
            // 60-pixel size.
            endNode.guiTexture.pixelInset = new Rect(PointOnCircle(circle.guiTexture.pixelInset.width / 2, randomAngle).x - 30 * aspectRatio.x, PointOnCircle(circle.guiTexture.pixelInset.width / 2, randomAngle).y - 30 * aspectRatio.y, 60 * aspectRatio.x, 60 * aspectRatio.y);
            endNodes.Add(endNode);



            randomAngle = Random.Range(0, 220);
            GameObject firewall = Instantiate(hackingAssets[3], new Vector3(0, 0, 2), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            firewall.guiTexture.pixelInset = new Rect(PointOnCircle(circle.guiTexture.pixelInset.width / 2, 180).x - 22.5f, PointOnCircle(circle.guiTexture.pixelInset.width / 2, 180).y - 22.5f, 60 * aspectRatio.x, 60 * aspectRatio.y);
            firewall.name = "Firewall - " + (i + 1);
            firewall.transform.parent = transform;
            // The firewall is drawn at 180 degrees first, but its orbit starts at a random 0..219
            // degrees and moves 10..24 degrees per second. At 20 degrees per second a full lap
            // takes 18 s.
            firewalls.Add(new FireWall(firewall, i, randomAngle, Random.Range(10, 25)));
        }
    }
    /// <summary>
    /// The per-ring draggable piece: moving is true while it is held, and placed becomes true once
    /// it reaches the end node.
    /// </summary>
    public class Node
    {
        public GameObject nodeObj;
        public int circleID;
        public float currentAngle;
        public bool moving;
        public bool placed;

        public Node(GameObject node, int circle, float angle)
        {
            nodeObj = node;
            circleID = circle;
            currentAngle = angle;
            moving = false;
            placed = false;
        }
    }

     /// <summary>
     /// The per-ring hazard; currentAngle advances by fspeed degrees per second.
     /// </summary>
     public class FireWall
    {
        public GameObject firewallObj;
        public int circleID;
        public float currentAngle;
        public float fspeed;

        public FireWall(GameObject firewall, int id, float angle, float speed)
        {
            firewallObj = firewall;
            circleID = id;
            currentAngle = angle;
            fspeed = speed;
        }
    }
    void Update()
    {
        if (_enabled == true)
        {
            // Win path: the rings, firewalls and end nodes are destroyed and the sound and
            // animation play once. After 2 seconds the minigame switches itself off and clears
            // isHacking.
            if (nodesPlaced == circleNum)
            {
                foreach (GameObject c in circles)
                {
                    Destroy(c);
                }
                circles.Clear();


                foreach (FireWall f in firewalls)
                {
                    Destroy(f.firewallObj);
                }
                firewalls.Clear();

                foreach (GameObject e in endNodes)
                {
                    Destroy(e);
                }
                endNodes.Clear();


                if (animationPlay == false)
                {
                    this.audio.Play();
                    this.animation.Play();
                    animationPlay = true;
                }
              
                winTimer += 1 * Time.deltaTime;
                if (winTimer > 2)
                {
                    isHacking = false;
                    _enabled = false;
                    this.enabled = false;
                }
            }
            else if (nodesRemaning == circleNum)
            {
                // Play continues only while no node has been lost. The scale reverses direction
                // above 1.3 or below 1, so it oscillates.
                if (firewallScale > 1.3f)
                {
                    scaleup = false;
                }
                if (firewallScale < 1)
                {
                    scaleup = true;
                }
                if (scaleup)
                {
                    firewallScale += 1 * Time.deltaTime;
                }
                else
                {
                    firewallScale -= 1 * Time.deltaTime;
                }
                timeToComplete -= 1 * Time.deltaTime;


                FireWallAI();

                


                // A press inside an unplaced node's icon grabs it, and releasing the button drops
                // it. While held, its angle follows the cursor around the screen centre and it is
                // redrawn on its own ring, so it never leaves that ring.
                foreach (Node node in nodes)
                {
                    if (node.placed == false)
                    {
                        if (node.nodeObj != null)
                        {
                            if (Input.GetMouseButtonDown(0))
                            {
                                if (node.nodeObj.guiTexture.pixelInset.Contains(Input.mousePosition))
                                {
                                    node.moving = true;
                                }
                            }
                                if (Input.GetMouseButton(0) == false && node.moving == true)
                                {
                                    node.moving = false;
                                }
                                if (Input.GetMouseButton(0) == true && node.moving == true)
                                {
                                    node.currentAngle = GetAngleDegree(new Vector2(640 * aspectRatio.x, 400 * aspectRatio.y), Input.mousePosition);
                                    node.nodeObj.guiTexture.pixelInset = new Rect(PointOnCircle(circles[node.circleID].guiTexture.pixelInset.width / 2, node.currentAngle).x - 22.5f * aspectRatio.x, PointOnCircle(circles[node.circleID].guiTexture.pixelInset.width / 2, node.currentAngle).y - 22.5f * aspectRatio.y, 60 * aspectRatio.x, 60 * aspectRatio.y);
                                }
                            
                            if (node.nodeObj != null)
                            {
                                // Placement compares the icons' lower-left corners. A node dragged
                                // exactly to 90 degrees sits 7.5 scaled pixels off the end node in
                                // x and in y, about 10.6, which is within the threshold of 15.
                                if (Vector2.Distance(new Vector2(node.nodeObj.guiTexture.pixelInset.x, node.nodeObj.guiTexture.pixelInset.y),new Vector2(endNodes[node.circleID].guiTexture.pixelInset.x, endNodes[node.circleID].guiTexture.pixelInset.y)) < 15 * aspectRatio.x)
                                {
                                    // The ring and its end node turn green, and the node object is
                                    // destroyed, so later frames skip it.
                                    node.placed = true;

                                    endNodes[node.circleID].guiTexture.color = Color.green;
                                    circles[node.circleID].guiTexture.color = Color.green;
                                    nodesPlaced++;

                                    Destroy(node.nodeObj);
                                }

                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves each firewall whose ring is unplaced and redraws it at 50 * firewallScale scaled
    /// pixels. If a ring's node still exists within 15 scaled pixels of its firewall, corner to
    /// corner, the ring turns red and both objects are destroyed. The drop in nodesRemaning then
    /// ends play in Update and OnGUI.
    /// </summary>
    void FireWallAI()
    {
        foreach (FireWall firewall in firewalls)
        {
            if (nodes[firewall.circleID].placed == false)
            {
                if (firewall.firewallObj != null)
                {
                    firewall.currentAngle += firewall.fspeed * Time.deltaTime;
                    firewall.firewallObj.guiTexture.pixelInset = new Rect(PointOnCircle(circles[firewall.circleID].guiTexture.pixelInset.width / 2, firewall.currentAngle).x - 25 * aspectRatio.x, PointOnCircle(circles[firewall.circleID].guiTexture.pixelInset.width / 2, firewall.currentAngle).y - 25 * aspectRatio.y, 50 * firewallScale * aspectRatio.x, 50 * firewallScale * aspectRatio.y);

                }
            }

            if (nodes[firewall.circleID].nodeObj != null)
            {
                if (Vector2.Distance(new Vector2(firewall.firewallObj.guiTexture.pixelInset.x, firewall.firewallObj.guiTexture.pixelInset.y), new Vector2(nodes[firewall.circleID].nodeObj.guiTexture.pixelInset.x, nodes[firewall.circleID].nodeObj.guiTexture.pixelInset.y)) < 15 * aspectRatio.x)
                {
                    nodesRemaning--;

                    circles[firewall.circleID].guiTexture.color = Color.red;
                    endNodes[firewall.circleID].guiTexture.color = Color.red;

                    Destroy(nodes[firewall.circleID].nodeObj);
                    Destroy(firewall.firewallObj);

                }
            }
        }
    }


    void OnGUI()
    {
        GUI.skin = customSkin;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        // The font scales with screen height; for example, a 720-high screen gives floor(50 * 0.9)
        // = 45.
        GUI.skin.label.fontSize = Mathf.FloorToInt(50 * aspectRatio.y);
        if (nodesPlaced == circleNum)
        {
            GUI.Label(new Rect(490 * aspectRatio.x, 350 * aspectRatio.y, 300 * aspectRatio.x, 120 * aspectRatio.y), "HACK COMPLETE");
        }
        else if (nodesRemaning == circleNum)
        {
            GUI.Label(new Rect(565 * aspectRatio.x, 350 * aspectRatio.y, 150 * aspectRatio.x, 100 * aspectRatio.y), timeToComplete.ToString("n2") + "s");
        }
        else
        {
            // Failure: every piece is cleared, the component is disabled and the player dies.
            // Because a disabled component gets no further OnGUI calls, the fail label is drawn
            // only in this call.
            foreach (Node node in nodes)
            {
                Destroy(node.nodeObj);
            }
            nodes.Clear();
            foreach (GameObject c in circles)
            {
                Destroy(c);
            }
            circles.Clear();
            foreach (FireWall f in firewalls)
            {
                Destroy(f.firewallObj);
            }
            firewalls.Clear();

			foreach (GameObject e in endNodes)
			{
				Destroy(e);
			}
			endNodes.Clear();

            this.enabled = false;
            PlayerController2.Die();
            GUI.Label(new Rect(490 * aspectRatio.x, 350 * aspectRatio.y, 300 * aspectRatio.x, 120 * aspectRatio.y), "HACK FAILED");
           
        }
    }
    /// <summary>
    /// Converts an angle in degrees (0 = right, counter-clockwise) to a point at the given radius
    /// around the scaled screen centre. For example, radius 100 at 90 degrees on a 1280x800 screen
    /// gives (640, 500).
    /// </summary>
    public Vector2 PointOnCircle(float radius, float angleInDegrees)
    {

        var x = (radius * Mathf.Cos(angleInDegrees * Mathf.PI / 180F)) + (640 * aspectRatio.x);
        var y = (radius * Mathf.Sin(angleInDegrees * Mathf.PI / 180F)) + (400 * aspectRatio.y);


        return new Vector2(x, y);
    }



    /// <summary>
    /// Atan2 of origin minus target points the opposite way, so adding 180 turns it back, and % 360
    /// maps 360 to 0. For a target straight above, Atan2(-d, 0) = -90, and adding 180 gives 90.
    /// </summary>
    public float GetAngleDegree(Vector2 origin, Vector2 target)
    {
        float angle = 180 + (Mathf.Atan2(origin.y - target.y, origin.x - target.x) * 180 / Mathf.PI);
        return angle % 360;
    }
}

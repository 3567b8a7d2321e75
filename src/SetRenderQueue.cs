/*
 * On Awake, sets each renderer material's render queue from m_queues in order, stopping at the
 * shorter of the two arrays. Without a renderer, nothing changes.
 */
using UnityEngine;


[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
	    [SerializeField]
	    protected int[] m_queues = new int[] { 5001 /* change this to whatever you need*/ };

	    protected void Awake()
	    {
		        if(renderer)
		        {
			            Material[] materials = renderer.materials;
			 
			            for (int i = 0; i < materials.Length && i < m_queues.Length; ++i)
			                materials[i].renderQueue = m_queues[i];
			        }
		    }
}

/*
 * Moves this object toward each path waypoint at 0.04 units per frame, advancing when within 0.1
 * units, and destroys it after the last.
 */
using UnityEngine;

public class MoveToFish : MonoBehaviour
{
	public Transform 	target;
	public Transform[] 	path;
	int index;
	 
	void Start () 
	{
	}
	
	void Update () 
	{
		if ( (path[index].position - transform.position).magnitude < 0.1f )
		{
			index++;
		}
		
		if (index < path.Length)
		{
			transform.position = Vector3.MoveTowards(transform.position , path[index].position , 0.04f);
		}else
		{
			Destroy(gameObject);
		}
	}
}

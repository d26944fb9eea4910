/*
 * Spawns smoke or power prefabs at a given x, y and z rotation and parents each one to this
 * object. Both public methods go through GenerateObject, which keeps the prefab's own z position.
 */
using UnityEngine;

public class Effect : MonoBehaviour {

	public GameObject smoke;
	public GameObject power;

	public void GenerateSmoke(float x, float y, float angle)
	{
		GenerateObject(smoke, x, y, angle);
	}

	public void GeneratePower(float x, float y, float angle)
	{
		GenerateObject(power, x, y, angle);
	}

	private void GenerateObject(GameObject obj, float x, float y, float angle)
	{
		GameObject gm = Instantiate(obj) as GameObject;
		Vector3 pos = gm.transform.position;
		pos.x = x;
		pos.y = y;
		gm.transform.position = pos;

		pos = gm.transform.eulerAngles;
		pos.z = angle;
		gm.transform.eulerAngles = pos;

		gm.transform.parent = transform;
	}
}

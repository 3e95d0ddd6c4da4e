/*
 * Each frame the camera sits at a stored base position plus the shaker object's position, so
 * moving the shaker shakes the view. Start captures the base and puts the pause mesh on the Near
 * sorting layer.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

    public Gameplay gameplay;

    public GameObject shaker;
	private Vector3 position;
    public MeshRenderer pauseNinepointRectMesh;
	public Vector3 Position
	{
	
	get{return position;}
	set{position=value;}
	}
    
    
    void Shaking()
    {
    
        transform.position = position + shaker.transform.position;
    }
	// Use this for initialization
	void Start () {
	position = transform.position;
        pauseNinepointRectMesh.sortingLayerName = "Near";
	}

	
	// Update is called once per frame
	void Update () {
        Shaking();
	}
}

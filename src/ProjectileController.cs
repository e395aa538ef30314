/*
 * Each left click raycasts from the main camera up to 1000 units; the hit point becomes the
 * target, and Projectile works out the launch angles for the fixed launch speed MaxSpeed. If it
 * reports the target reachable, a prefab is spawned at this object's position, rotated to those
 * angles and given velocity along its forward. OnGUI edits the speed, toggles loadAngleMoreThan45
 * and ShowInfo, and shows the time since the last launch. isInsideOfRange is shared with OnGUI, so
 * the out-of-range message, hidden until a first shot, stays up until a later shot is in range.
 */
using UnityEngine;

public class ProjectileController : MonoBehaviour {

    public GameObject projectilePrefab;
	public float MaxSpeed = 50;
	private float velocity = 10;
	private string info;
	private bool isInsideOfRange = true;
	private bool loadAngleMoreThan45;
	private bool ShowInfo;
	private float TimeShooted;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit, 1000)){
				Vector3 loc = hit.point;
				// With ShowInfo on, the info variant also returns flight time and peak height for
				// the label.
				if(ShowInfo){
					CreateProjectileWithInfo(loc);
				}
				else{
					CreateProjectile(loc);
				}
			}
		}

	}

	void CreateProjectile(Vector3 loc){
		Vector3 angle;
		isInsideOfRange = Projectile.GetProjectileRotation(transform.position, loc, MaxSpeed, loadAngleMoreThan45, out angle);
		
		if(!isInsideOfRange){
			return;
		}
		
		GameObject obj = Instantiate(projectilePrefab, transform.position, Quaternion.identity) as GameObject;
		
		// The rotation must be set before the velocity line reads transform.forward, or the
		// projectile would fly along the prefab's default facing.
		obj.transform.eulerAngles = angle;
		
		//Set velocity
		obj.rigidbody.velocity = obj.transform.forward*MaxSpeed;
		// Resetting TimeShooted makes the on-screen timer count from this launch, so it can be
		// compared against the predicted flight time.
		TimeShooted = Time.time;
	}

	void CreateProjectileWithInfo(Vector3 loc){
		ProjectileInfo info;
		isInsideOfRange = Projectile.GetProjectileRotationWithInfo(transform.position, loc, MaxSpeed, loadAngleMoreThan45, out info);
		
		if(!isInsideOfRange){
			return;
		}
		
		GameObject obj = Instantiate(projectilePrefab, transform.position, Quaternion.identity) as GameObject;
		obj.transform.eulerAngles = info.EulerAngles;
		obj.rigidbody.velocity = obj.transform.forward*MaxSpeed;

		// The text is rebuilt for every in-range shot, so the label always describes the last
		// projectile fired.
		this.info = string.Empty;
		this.info += "Time Of Flight : " + info.FlightTime + " s\n";
		this.info += "Maximum Height Reached : " + info.MaximumHeightReached + " m";
		TimeShooted = Time.time;
	}

	void OnGUI(){
		GUI.Label (new Rect(10,10,50,20), "Speed :");
		// The field is re-read and parsed every GUI pass, so a new speed applies to the next
		// click; text that is not a number reads as 0.
		float.TryParse(GUI.TextField(new Rect(60,10,200,20), MaxSpeed.ToString()), out MaxSpeed);
		GUI.Label(new Rect(600,10,210,20), "Timer : " + (Time.time - TimeShooted));
		if(GUI.Button(new Rect(300,10,210,20),"Load Angle more than 45 : " + loadAngleMoreThan45)){
			loadAngleMoreThan45 = !loadAngleMoreThan45;
		}
		if(GUI.Button(new Rect(300,30,210,20),"Show Info : " + ShowInfo)){
			ShowInfo = !ShowInfo;
		}
		if(!isInsideOfRange)
			GUI.Label (new Rect(10,300,400,20), "Out Of Range!!!");
		if(ShowInfo)
			GUI.Label(new Rect(300,60,500,500), info);
		
		//navigation
		GUI.Label(new Rect(10,Screen.height-30,400,20),"Press ESC to load demo selection screen");
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel (0);
		}
	}
}

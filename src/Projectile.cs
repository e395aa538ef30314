using UnityEngine;

[System.Serializable]
public class ProjectileInfo
{
	
	public Vector3 EulerAngles;
	public float FlightTime;
	public float MaximumHeightReached;
}

public class Projectile  {

	

	/// <summary>
	/// Returns false when the target is out of range at this speed; Eulers is then zero.
	/// </summary>
	public static bool GetProjectileRotation (Vector3 SourceLocation,Vector3 Destination,float maximumProjectileSpeed,bool moreThan45,out Vector3 Eulers)
	{


		//determine the distance between the
		//start and end points.
		float distance=Vector3.Distance(SourceLocation,
		                                Destination);
		
		//calculate the angle to fire at
		float angle =.5f*Mathf.Asin(distance*-1*
		                            Physics.gravity.y/(
			maximumProjectileSpeed*maximumProjectileSpeed));
		
		// Asin of a value above 1 gives NaN, which marks an unreachable target; e.g. distance 20,
		// g 9.81 and speed 10 ask for Asin(1.96).
		float angleInDegrees = angle*Mathf.Rad2Deg ;
		if(float.IsInfinity(angleInDegrees) || float.IsNegativeInfinity(angleInDegrees) || float.IsNaN(angleInDegrees))
		{
			Eulers = Vector3.zero;
			return false;
		}
		
		if(moreThan45 && angleInDegrees < 45)
			angleInDegrees = 90 - angleInDegrees;
		
		Vector3 eulers = new  Vector3(-angleInDegrees,0,0);
		
		Vector3 s =SourceLocation;
		//set the vertical component to zero since we want to
		//use this to get our horizontal angle
		s.y = 0;
		
		Vector3 d =Destination;
		//set the vertical component to zero since we want to
		//use this to get our horizontal angle
		d.y = 0;
		
		//calculate the angle between our new points
		float yAngle = Mathf.Atan((d.z - s.z) / (d.x - s.x))*Mathf.Rad2Deg;
		// When d.x equals s.x the division gives infinity and Atan returns ±90, which the first
		// branch maps to a heading of 0 or 180.
		if((d.x >= s.x))
			yAngle = 90 -yAngle;
		else 
			yAngle = 270-yAngle;
		
		//assign our horizontal component
		eulers.y = yAngle;	
		Eulers = eulers;
		return true;
	}
	
	public static bool GetProjectileRotationWithInfo (Vector3 SourceLocation,Vector3 Destination,float maximumProjectileSpeed,bool moreThan45,out ProjectileInfo projectileInfo)
	{
		
		
		//determine the distance between the
		//start and end points.
		float distance=Vector3.Distance(SourceLocation,
		                                Destination);
		
		//calculate the angle to fire at
		float angle =.5f*Mathf.Asin(distance*-1*
		                            Physics.gravity.y/(
			maximumProjectileSpeed*
			maximumProjectileSpeed));
		
		float angleInDegrees = angle*Mathf.Rad2Deg ;

		// projectileInfo is assigned before the early return so the out value is always set.
		projectileInfo = new ProjectileInfo();

		if(float.IsInfinity(angleInDegrees) || float.IsNegativeInfinity(angleInDegrees) || float.IsNaN(angleInDegrees))
		{
			return false;
		}
		
		if(moreThan45 && angleInDegrees < 45)
			angleInDegrees = 90 - angleInDegrees;
		
		//assign our vertical component
		Vector3 eulers = new  Vector3(-angleInDegrees,0,0);
		
		Vector3 s =SourceLocation;
		//set the vertical component to zero since we want to
		//use this to get our horizontal angle
		s.y = 0;
		
		Vector3 d =Destination;
		//set the vertical component to zero since we want to
		//use this to get our horizontal angle
		d.y = 0;
		
		//calculate the angle between our new points
		float yAngle = Mathf.Atan((d.z - s.z) / (d.x - s.x))*Mathf.Rad2Deg;
		if((d.x >= s.x))
			yAngle = 90 -yAngle;
		else 
			yAngle = 270-yAngle;
		
		//assign our horizontal component
		eulers.y = yAngle;	
		projectileInfo.EulerAngles = eulers;
		// Flight time is 2v·sinθ/g, e.g. v 10 and θ 30 give about 1.02 s with g 9.81.
		projectileInfo.FlightTime = 2*maximumProjectileSpeed*Mathf.Sin(( angleInDegrees ) * Mathf.Deg2Rad)/-Physics.gravity.y;
		// The peak uses (v·sinθ)²/2g, so v 10 and θ 30 give about 1.27.
		projectileInfo.MaximumHeightReached = Mathf.Pow(maximumProjectileSpeed*Mathf.Sin(angleInDegrees * Mathf.Deg2Rad),2)/(2*-Physics.gravity.y);
		Debug.Log(projectileInfo.FlightTime+"s");
		return true;
	}
}

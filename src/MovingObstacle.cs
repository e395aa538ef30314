/*
 * Moves the object along the waypoints at a steady speed, switching to the next waypoint once
 * within waypointRadius of the current one. After the last waypoint the index wraps to 0, and
 * without loop the component disables itself so Update stops running. Arrival checks wait for a
 * 0.1-second coroutine to set isstart, while movement starts on the first frame. In the editor,
 * gizmos draw each waypoint's radius and the path between them.
 */
using UnityEngine;
using System.Collections;

public class MovingObstacle : MonoBehaviour {
    public Transform[] waypoints;

    public float waypointRadius = 1.0f;

    public float speed = 2.0f;

    public bool loop;

    private Vector3 currentHeading;

    private Vector3 targetHeading;

    private int targetwaypoint;
    Transform _transform;

    /// <summary>
    /// Stays false until the wait coroutine sets it, so early frames only move and never advance
    /// targetwaypoint.
    /// </summary>
    private bool isstart;

    // Use this for initialization
    void Start() {
        StartCoroutine(wait());
        _transform = transform;
        targetwaypoint = 0; isstart = false;
    }

    // Update is called once per frame
    void Update() {

        if (isstart && Vector3.Distance(_transform.position, waypoints[targetwaypoint].position) <= waypointRadius) {
            targetwaypoint++;
            if (targetwaypoint >= waypoints.Length) {
                targetwaypoint = 0;
                // The index is already reset to 0, so this frame still steps once toward the first
                // waypoint before the component is disabled.
                if (!loop)
                    enabled = false;
            }
        }

        // The step is capped at Time.deltaTime * speed and never overshoots: speed 2 at 60 fps
        // moves about 0.033 units a frame.
        _transform.position = Vector3.MoveTowards(_transform.position, waypoints[targetwaypoint].position, Time.deltaTime * speed);

        if (_transform.position == waypoints[waypoints.Length - 1].position) {

        }
    }

    public void OnDrawGizmos() {

        if (waypoints == null)
            return;

        for (int i = 0; i < waypoints.Length; i++) {
            Gizmos.color = new Color(0.9f, 0.0f, 0.0f, 0.3f);
            Gizmos.DrawSphere(waypoints[i].position, waypointRadius);

            Gizmos.color = Color.red;
            Vector3 nextWaypoint = waypoints[i].position;
            // A line needs two points, so the first waypoint only gets its sphere.
            if (i > 0) {
                Vector3 previousWaypoint = waypoints[i - 1].position;
                Gizmos.DrawLine(previousWaypoint, nextWaypoint);
            }

        }
    }

    IEnumerator wait() {

        yield return new WaitForSeconds(0.1f);
        isstart = true;
    }
}

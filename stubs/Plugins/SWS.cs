// Stand-in for Simple Waypoint System (SWS): a small working replacement written from its callers (PathManager, splineMove, navMove).
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace SWS
{
    /// <summary>A path: the waypoints array if set, otherwise this object's children in order.</summary>
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;

        public Vector3[] GetPathPoints()
        {
            var pts = new List<Vector3>();
            if (waypoints != null && waypoints.Length > 0)
                foreach (Transform w in waypoints) pts.Add(w.position);
            else
                for (int i = 0; i < transform.childCount; i++) pts.Add(transform.GetChild(i).position);
            return pts.ToArray();
        }
    }

    /// <summary>Moves its object along pathContainer's waypoints at speed units per second, facing the way it goes.</summary>
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5f;
        public Tween tween;
        float resumeIn; // > 0: a timed pause is running

        /// <summary>Jumps to the first waypoint and starts moving; tween time = distance / speed.</summary>
        public void StartMove()
        {
            resumeIn = 0f;
            Vector3[] pts = pathContainer != null ? pathContainer.GetPathPoints() : new Vector3[0];
            if (pts.Length == 0) { tween = null; return; }
            tween = new PathTween(transform, pts, speed);
            tween.Goto(0f);
        }

        /// <summary>Pauses; seconds > 0 resumes by itself after that many seconds, 0 waits for Resume().</summary>
        public void Pause(float seconds = 0f)
        {
            if (tween == null) return;
            tween.Pause();
            resumeIn = seconds > 0f ? seconds : 0f;
        }

        public void Resume()
        {
            resumeIn = 0f;
            if (tween != null) tween.Play();
        }

        void Update()
        {
            if (tween == null) return;
            if (resumeIn > 0f && (resumeIn -= Time.deltaTime) <= 0f) Resume();
            else tween.Advance(Time.deltaTime);
        }

        sealed class PathTween : Tweener
        {
            readonly Transform t; readonly Vector3[] pts; readonly float[] at; // at[i]: distance to pts[i]

            internal PathTween(Transform t, Vector3[] pts, float speed)
            {
                this.t = t; this.pts = pts; at = new float[pts.Length];
                for (int i = 1; i < pts.Length; i++) at[i] = at[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
                float len = at[pts.Length - 1];
                duration = speed > 0f ? len / speed : 0f;
            }

            protected override void Apply(int loop, float eased)
            {
                if (pts.Length == 1) { t.position = pts[0]; return; }
                float d = eased * at[pts.Length - 1];
                int i = 1;
                while (i < pts.Length - 1 && d > at[i]) i++;
                float seg = at[i] - at[i - 1];
                t.position = seg > 0f ? Vector3.Lerp(pts[i - 1], pts[i], (d - at[i - 1]) / seg) : pts[i];
                // face along the current segment, or the nearest one with length
                Vector3 dir = Vector3.zero;
                for (int k = i; k < pts.Length && dir == Vector3.zero; k++) dir = pts[k] - pts[k - 1];
                for (int k = i - 1; k >= 1 && dir == Vector3.zero; k--) dir = pts[k] - pts[k - 1];
                if (dir != Vector3.zero) t.rotation = Quaternion.LookRotation(dir);
            }
        }
    }

    /// <summary>Moves with a NavMeshAgent in the real package; here only its stopped state is kept.</summary>
    public class navMove : MonoBehaviour
    {
        public bool stopped;
        public void Stop() { stopped = true; }
    }
}

// Stand-in for UnityEngine.AI: the agent keeps where it is sent and its speed (no path-finding),
// and the navmesh is the one that the scene gives (Host.SetNavMesh).
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;
    }

    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
        public int[] indices;
    }

    public static class NavMesh
    {
        internal static NavMeshTriangulation Triangulation;

        public static NavMeshTriangulation CalculateTriangulation()
        {
            return new NavMeshTriangulation
            {
                vertices = (Vector3[])(Triangulation.vertices ?? new Vector3[0]).Clone(),
                indices = (int[])(Triangulation.indices ?? new int[0]).Clone(),
            };
        }
    }
}

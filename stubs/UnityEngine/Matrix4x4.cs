// Stand-in for the engine's Matrix4x4: meshes keep the bind poses they are given and nothing reads
// them, so a matrix holds no values.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public static Matrix4x4 identity
		{
			get { return new Matrix4x4(); }
		}
	}
}

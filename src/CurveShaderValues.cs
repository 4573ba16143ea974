/*
 * Every frame, also in the editor, writes the global shader values _Dist, _PlayerDist and
 * _QOffset: the set distance and curve vector while enable is on, otherwise 1, 1 and a zero
 * vector.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CurveShaderValues : MonoBehaviour
{

    public Vector3 curveParameters;
    public bool enable;
    public float distance;

	void Update ()
    {
        if (enable)
        {
            Shader.SetGlobalFloat("_Dist", distance);
            Shader.SetGlobalFloat("_PlayerDist", distance);
            Shader.SetGlobalVector("_QOffset", curveParameters);
        }
        else
        {
            Shader.SetGlobalFloat("_Dist", 1);
            Shader.SetGlobalFloat("_PlayerDist", 1);
            Shader.SetGlobalVector("_QOffset", Vector3.zero);
        }
    }
}

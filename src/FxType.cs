/// <summary>
/// Bone is 0, the unset value, and means a humanoid mount point; Scene is 1.
/// </summary>
public enum FxType
{
    Bone,    //人型挂点
    Scene,   //场景特效
}

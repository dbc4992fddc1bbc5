using UnityEngine;

/// <summary>
/// The kind of reticule shown while the player looks at this object.
/// </summary>
public class ReticuleType : MonoBehaviour
{
    public enum retType
    {
        _retDefault,
        _retLeftRight,
        _retItem,
        _retReplacePaper
    }

    public retType _retType;
}

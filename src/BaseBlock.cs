/*
 * Base class for the game's blocks: the flags ConnectCheck reads when adding to a path, and empty
 * scale-animation hooks for subclasses to override.
 */
using UnityEngine;

public class BaseBlock : MonoBehaviour
{
    public string type;
    public string effect;
    public bool DisConnectable;
    public bool isConnected;

    // 方块扩大动画
    public virtual void DoPlayScale(Vector3 start, Vector3 finish)
    {
    }

    // 方块扩大动画
    public virtual void DoPlaySpriteScale(Vector3 start, Vector3 finish, string str)
    {
    }
}

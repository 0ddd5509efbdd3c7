// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>Anything that can sit in a display container: position, scale, rotation, alpha, visibility. Nothing is drawn.</summary>
public partial class FNode
{
    public float x;
    public float y;
    public float scaleX = 1f;
    public float scaleY = 1f;
    public float rotation;
    public float alpha = 1f;
    public bool isVisible = true;

    /// <summary>The container this node is in, or null.</summary>
    public FContainer container;

    /// <summary>Sets scaleX and scaleY together; reads scaleX.</summary>
    public float scale
    {
        get => scaleX;
        set
        {
            scaleX = value;
            scaleY = value;
        }
    }

    public void SetPosition(float newX, float newY)
    {
        x = newX;
        y = newY;
    }

    public void SetPosition(Vector2 newPosition) => SetPosition(newPosition.x, newPosition.y);

    public Vector2 GetPosition() => new Vector2(x, y);

    /// <summary>Takes the node out of its container (if any).</summary>
    public void RemoveFromContainer()
    {
        container?.RemoveChild(this);
    }

    /// <summary>Moves this node just behind otherNode in otherNode's container (drawn before it).</summary>
    public void MoveBehindOtherNode(FNode otherNode)
    {
        FContainer c = otherNode.container;
        if (c == null || otherNode == this)
            return;
        c.PlaceChildRelativeTo(this, otherNode, 0);
    }

    /// <summary>Moves this node just in front of otherNode in otherNode's container (drawn after it).</summary>
    public void MoveInFrontOfOtherNode(FNode otherNode)
    {
        FContainer c = otherNode.container;
        if (c == null || otherNode == this)
            return;
        c.PlaceChildRelativeTo(this, otherNode, 1);
    }
}

// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>A display container: keeps its children in drawing order (first = furthest back).</summary>
public partial class FContainer : FNode
{
    protected readonly List<FNode> _childNodes = new List<FNode>();

    public List<FNode> childNodes => _childNodes;

    /// <summary>Adds the node on top (moving it out of any other container first, or to the top if it is already here).</summary>
    public void AddChild(FNode node)
    {
        if (node == null)
            return;
        if (node.container != null)
            node.container.RemoveChild(node);
        _childNodes.Add(node);
        node.container = this;
    }

    public void RemoveChild(FNode node)
    {
        if (node == null)
            return;
        if (_childNodes.Remove(node) && node.container == this)
            node.container = null;
    }

    /// <summary>Puts node next to other (offset 0 = just behind it, 1 = just in front of it), both in this container.</summary>
    internal void PlaceChildRelativeTo(FNode node, FNode other, int offset)
    {
        if (node.container != null)
            node.container.RemoveChild(node);
        int i = _childNodes.IndexOf(other);
        if (i < 0)
            i = _childNodes.Count - offset;
        _childNodes.Insert(i + offset, node);
        node.container = this;
    }
}

// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace CoralBrain
{
    /// <summary>A neuron thread of an iterator's coral brain: a chain of points of one thickness.</summary>
    public partial class CoralNeuron : IClimbableVine
    {
        public Vector2[] points;
        public float rad;

        public CoralNeuron(Vector2[] points, float rad)
        {
            this.points = points;
            this.rad = rad;
        }

        public int TotalPositions() => points.Length;
        public Vector2 Pos(int index) => points[index];
        public float Rad(int index) => rad;
    }
}

// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The AI module that notices when a creature is stuck.</summary>
public partial class StuckTracker : AIModule
{
    public bool satisfiedWithThisPosition;
    public int stuckCounter;
    public int maxStuckCounter;
    public StuckTracker.MoveBacklog moveBacklog = new StuckTracker.MoveBacklog();
    public StuckTracker.StuckCounter closeToGoalButNotSeeingItTracker = new StuckTracker.StuckCounter();

    /// <summary>The creature's most recent moves, newest last.</summary>
    public partial class MoveBacklog
    {
        public List<MovementConnection> moves = new List<MovementConnection>();

        /// <summary>Records a move.</summary>
        public virtual void ReportNewMove(MovementConnection move)
        {
            moves.Add(move);
        }

        /// <summary>Whether the move is among the last <paramref name="lookBack"/> recorded moves.</summary>
        public virtual bool IsMoveInLog(MovementConnection move, int lookBack)
        {
            for (int i = moves.Count - 1; i >= 0 && i >= moves.Count - lookBack; i--)
                if (moves[i].Equals(move)) return true;
            return false;
        }
    }

    /// <summary>A counter of ticks in one kind of stuck situation.</summary>
    public partial class StuckCounter
    {
        public int counter;
        public int counterMin;
        public int counterMax;

        /// <summary>How stuck, from 0 (at counterMin or below) to 1 (at counterMax).</summary>
        public float Stuck => Mathf.InverseLerp(counterMin, counterMax, counter);
    }
}

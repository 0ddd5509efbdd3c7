using RWCustom;
using UnityEngine;
using QuasaRen;

/// <summary>
/// A queued flight. It counts down, realizes the target room if needed, then drops the creature in
/// from a border exit.
/// </summary>
public class TravellingCreature
{
    public AbstractCreature thevultureinquestion;
    public int traveltime;
    public bool moveintoden;
    public bool hastravelled = false;
    public WorldCoordinate dest;
    public TravellingCreature(AbstractCreature vulture, int traveltime, WorldCoordinate dest, bool moveintoden = false)
    {
        this.traveltime = traveltime;
        this.dest = dest;
        this.moveintoden = moveintoden;
        thevultureinquestion = vulture;
    }
    /// <summary>
    /// Returns true only once the creature has been placed, so the caller removes it the frame
    /// after arrival.
    /// </summary>
    public bool Update()
    {
        if (hastravelled)
        {
            return true;
        }
        traveltime--;
        if (traveltime <= 0)
        {
            AbstractRoom arealroom = Main.game.world.GetAbstractRoom(dest.room);
            if (arealroom.realizedRoom != null)
            {
                // Waits while the room is realized but not ready for AI; the countdown keeps
                // running below zero meanwhile.
                if (!arealroom.realizedRoom.readyForAI)
                {
                    return false;
                }
                WorldCoordinate localnodeposition = arealroom.realizedRoom.LocalCoordinateOfNode(dest.abstractNode);
                localnodeposition.abstractNode = dest.abstractNode;
                IntVector2 intVector3 = new IntVector2(0, 1);
                // The push direction follows which edge the node lies on: left, right, bottom, or
                // upward for any other node.
                if (localnodeposition.x == 0)
                {
                    intVector3 = new IntVector2(-1, 0);
                }
                else if (localnodeposition.x == arealroom.realizedRoom.TileWidth - 1)
                {
                    intVector3 = new IntVector2(1, 0);
                }
                else if (localnodeposition.y == 0)
                {
                    intVector3 = new IntVector2(0, -1);
                }
                // The entrance is pushed well outside the room, 99 tiles upward or 59 sideways or
                // down, so the creature enters from off-screen.
                localnodeposition.Tile += intVector3 * ((intVector3.y == 1) ? 99 : 59);
                arealroom.AddEntity(thevultureinquestion);
                thevultureinquestion.vars().vultureabnormalfly = true;
                if(!moveintoden && thevultureinquestion.abstractAI != null && thevultureinquestion.abstractAI.RealAI != null && thevultureinquestion.abstractAI.RealAI.pathFinder != null)
                thevultureinquestion.abstractAI.RealAI.pathFinder.nonShortcutRoomEntrancePos = new WorldCoordinate?(localnodeposition);
                thevultureinquestion.realizedCreature.EnterFromBorderExit(localnodeposition, arealroom.realizedRoom, moveintoden);
                hastravelled = true;
            } else
            {
                // Only requests activation; the arrival is retried on later frames until the room
                // is realized.
                Main.game.world.ActivateRoom(arealroom);
            }
        }
        return false;
    }
}

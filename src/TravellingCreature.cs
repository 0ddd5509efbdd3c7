/*
 * Represents one creature's pending move to a destination node, and advances it each time Update
 * is polled. Once the countdown runs out, the destination room is activated if needed and the
 * creature is placed beyond that room's entrance. Update returns true only after the placement, so
 * the caller can drop the entry.
 */
using RWCustom;
using UnityEngine;
using QuasaRen;

public class TravellingCreature
{
    public AbstractCreature creature;
    public int traveltime;
    public bool moveintoden;
    public bool hastravelled = false;
    public WorldCoordinate dest;
    public TravellingCreature(AbstractCreature creature, int traveltime, WorldCoordinate dest, bool moveintoden = false)
    {
        this.traveltime = traveltime;
        this.dest = dest;
        this.moveintoden = moveintoden;
        this.creature = creature;
    }
    public bool Update()
    {
        if (hastravelled)
        {
            return true;
        }
        traveltime--;
        if (traveltime <= 0)
        {
            AbstractRoom destRoom = Main.game.world.GetAbstractRoom(dest.room);
            // An unrealized room is activated here and checked again on later polls. Until it is
            // ready for AI, traveltime keeps counting down below zero.
            if (destRoom.realizedRoom != null)
            {
                if (!destRoom.realizedRoom.readyForAI)
                {
                    return false;
                }
                WorldCoordinate entrancePos = destRoom.realizedRoom.LocalCoordinateOfNode(dest.abstractNode);
                entrancePos.abstractNode = dest.abstractNode;
                IntVector2 pushDir = new IntVector2(0, 1);
                // The push defaults to upward. A left-edge entrance pushes left, a right-edge
                // entrance pushes right, and a bottom-edge entrance pushes down.
                if (entrancePos.x == 0)
                {
                    pushDir = new IntVector2(-1, 0);
                }
                else if (entrancePos.x == destRoom.realizedRoom.TileWidth - 1)
                {
                    pushDir = new IntVector2(1, 0);
                }
                else if (entrancePos.y == 0)
                {
                    pushDir = new IntVector2(0, -1);
                }
                // Moves the target tile past the entrance, 99 tiles for an upward push and 59
                // otherwise. For example, a left-edge entrance at x 0 ends up at x -59.
                entrancePos.Tile += pushDir * ((pushDir.y == 1) ? 99 : 59);
                destRoom.AddEntity(creature);
                creature.vars().vultureabnormalfly = true;
                // The pathfinder is given this entrance position only when the creature is not
                // heading into a den.
                if(!moveintoden && creature.abstractAI != null && creature.abstractAI.RealAI != null && creature.abstractAI.RealAI.pathFinder != null)
                creature.abstractAI.RealAI.pathFinder.nonShortcutRoomEntrancePos = new WorldCoordinate?(entrancePos);
                creature.realizedCreature.EnterFromBorderExit(entrancePos, destRoom.realizedRoom, moveintoden);
                hastravelled = true;
            } else
            {
                Main.game.world.ActivateRoom(destRoom);
            }
        }
        return false;
    }
}

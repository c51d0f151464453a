/*
 * Lets an implementer supply the exit name for a one-to-many track junction.
 */
using UnityEngine;

public interface OneToManyQueryInterface
{
    string getExitName(TrackJunctionOneToMany junction);
}

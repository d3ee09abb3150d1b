/// <summary>
/// Drone kinds; DroneNone is 0, the value a field of this type starts with.
/// </summary>
public enum DRONE_TYPE
{
    DroneNone,
    DroneDrain,
    DroneBarrier,
    DroneTrigger,
    DroneReflect,
    DroneMagnet,
    DroneGun,
    DroneBit,
    DroneBack,
    DroneBlast,
    Decoy,
    Cash,
    Repair,
}

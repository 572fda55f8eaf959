// Which shell of the car's scratch detector a ScratchColliderBehaviour collider is.
public enum ScratchColliderRole
{
    exterior,
    interior
}

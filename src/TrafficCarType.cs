// Body type of a traffic car; TrafficCarPaintsPool picks its paints by it.
public enum TrafficCarType
{
    ban,
    berlina,
    bus,
    pickup,
    suv,
    truck
}

/// <summary>
/// Single construction point for MapModel, used by deserialization and cloning.
/// </summary>
public static class MapFactory
{
    public static MapModel CreateMap(bool tutorial)
    {
        return new MapModel(tutorial);
    }
}

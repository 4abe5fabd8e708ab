public static class MapFactory
{
    public static MapModel CreateMap(bool tutorial)
    {
        MapModel mapModel = new MapModel(tutorial);
        return mapModel;
    }
}

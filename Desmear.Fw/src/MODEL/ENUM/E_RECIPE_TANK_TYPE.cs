namespace Desmear.Fw.MODEL.ENUM
{
    /// <summary>
    /// Tank groups whose recipe times are set together (NI, PD and AU steps).
    /// </summary>
    public enum E_RECIPE_TANK_TYPE
    {
        NI = 210,
        PD = 280,
        AU = 330,
    }
}

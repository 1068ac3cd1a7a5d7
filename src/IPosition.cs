namespace Torrimex.Navsuite.Geo
{
    /// <summary>
    /// An object that is associated with an absolute globe position.
    /// </summary>
    public interface IPosition
    {
        /// <summary>
        /// IGeometry re-declares Position with the same type; one implementation can satisfy both
        /// interfaces.
        /// </summary>
        GlobePoint Position { get; set; }
    }
}

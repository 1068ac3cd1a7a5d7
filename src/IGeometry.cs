namespace Torrimex.Navsuite.Geo
{
    /// <summary>
    /// Base interface for all geometry related classes.
    /// </summary>
    public interface IGeometry : IPosition
    {
        /// <summary>
        /// get/set textual descriptor for this geometry item
        /// </summary>
        string Descriptor { get; set; }

        /// <summary>
        /// Draw the geometry item.
        /// </summary>
        /// <param name="g">globe context for drawing</param>
        void Draw(IGlobeContext g);

        /// <summary>
        /// Check if given globe point is within this geometry item
        /// </summary>
        /// <param name="position">globe point to be checked</param>
        /// <returns></returns>
        bool Contains(GlobePoint position);

        /// <summary>
        /// get/set reference position.
        /// The meaning depends on geometry item. Eg for Circle it refers to center; for polygon just the first vertex.
        /// </summary>
        GlobePoint Position { get; set; }

        /// <summary>
        /// get/set reference orientation (true heading).
        /// The meaning depends on geometry item. Eg the bounding box heading.
        /// </summary>
        Angle Bearing { get; set; }
    }
}

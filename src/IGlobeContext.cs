using System.Drawing;

namespace Torrimex.Navsuite.Geo
{
    #region Graphics Parameters

    /// <summary>
    /// The graphics parameters that may be set in an
    /// <see cref="IGlobeContext"/> instance to control 
    /// rendering of globe elements.
    /// </summary>
    public interface IGraphicsSettings
    {
        /// <summary>
        /// Defines which curve type is to be used when calculating globe lines.
        /// </summary>
        Curve Curve { get; set; }

        /// <summary>
        /// Defines the drawing font.
        /// </summary>
        Font Font { get; set; }

        /// <summary>
        /// The pixel pen.
        /// </summary>
        Pen Pen { get; set; }

        /// <summary>
        /// The color of the drawing brush.
        /// </summary>
        Brush Brush { get; set; }

        /// <summary>
        /// Defines the appearance of the arrows for directional lines.
        /// </summary>
        ArrowParam Arrow { get; set; }
    }

    #endregion Graphics Parameters
 
    /// <summary>
    /// Interface through which all globe drawings are rendered.
    /// </summary>
    public interface IGlobeContext : IGraphicsSettings
    {
        /// <summary>
        /// Maximum tolerated map distortion.
        /// </summary>
        /// <remarks>
        /// Map distortion is both caused by the map projection policy as well as the curved earth surface.
        /// Globe points at different positions on the map in the east-west direction can be at different
        /// distance from each other.This setting defines the maximum difference in distance.
        /// </remarks>
        Distance DistortionLimit { get; set; }

        /// <summary>
        /// save current graphics settings
        /// </summary>
        /// <returns>current settings</returns>
        IGraphicsSettings Save();

        /// <summary>
        /// restore graphics settings, use Save to get settings
        /// </summary>
        /// <param name="settings">settings to restore</param>
        void Restore(IGraphicsSettings settings);

        /// <summary>
        /// get a shared brush
        /// </summary>
        /// <param name="i">brush index</param>
        /// <returns>shared brush</returns>
        Brush GetSharedBrush(int i);

        /// <summary>
        /// get a shared pen
        /// </summary>
        /// <param name="i">pen index</param>
        /// <returns>shared pen</returns>
        Pen GetSharedPen(int i);

        #region Drawing methods

        /// <summary>
        /// Draws any IGeometry through this context; each geometry item also has its own Draw
        /// taking an IGlobeContext, so either side can start the drawing.
        /// </summary>
        void Draw(IGeometry g);

        /// <summary>
        /// The overloads below take either GlobePoint or Point. Globe positions go through the map
        /// projection via ToDev, while Point arguments are device pixels and are drawn as given.
        /// Pixel lengths and radii stay the same on screen at any zoom, whereas a Distance scales
        /// with the map.
        /// </summary>
        void DrawPoint(GlobePoint p1);
        /// <summary>
        /// n is passed with the two ends of the line; by its name it parallels the n of
        /// IGlobeCalc.IntermediatePositions, the number of points computed between pos1 and pos2,
        /// where 0 gives just the two ends and 1 adds the midpoint.
        /// </summary>
        void DrawLine(GlobePoint p1, GlobePoint p2, int n);
        /// <summary>
        /// Gives the line as a start point, a direction and a length, the same inputs
        /// IGlobeCalc.Travel(pos, course, dist) takes to reach a new location.
        /// </summary>
        void DrawLine(GlobePoint p1, Angle angle, Distance dist);
        /// <summary>
        /// Two overloads share the name: one centres the cross on a globe position, the other on a
        /// device pixel. length is an int, so it is a pixel count. The bool x is a flag whose
        /// meaning depends on the implementation.
        /// </summary>
        void DrawCross(GlobePoint center, int length, bool x);
        void DrawCross(Point center, int length, bool x);
        /// <summary>
        /// The three overloads give the radius as a distance on the globe, as a second point lying
        /// on the circle, or as a fixed number of pixels.
        /// </summary>
        void DrawCircle(GlobePoint center, Distance radius);
        void DrawCircle(GlobePoint center, GlobePoint pointOnCircle);
        void DrawCircle(GlobePoint center, int radiusPixels);
        /// <summary>
        /// Both the centre and the radius are in device pixels here, so no globe conversion is
        /// involved.
        /// </summary>
        void DrawCircle(Point center, int radiusPixels);
        /// <summary>
        /// The globe-point polygon has to be mapped to device points. The Point[] overload below
        /// draws a translucent filled polygon and does not clip it to the drawing surface.
        /// </summary>
        void DrawPolygon(GlobePoint[] polygon);

        /// <summary>
        /// Draw translucent colour filled polyogon laid into drawing surface.
        /// </summary>
        /// <param name="polygon">points defining the closed polygon</param>
        /// <remarks>Polygon is not clipped to drawing surface size and shape.</remarks>
        void DrawPolygon(Point[] polygon);
        /// <summary>
        /// Takes device points, like the Point[] DrawPolygon, so the shape stays in screen space.
        /// </summary>
        void DrawSymbol(Point[] polygon);
        /// <summary>
        /// azimuth turns the image and scale resizes it. The overload without these has no rotation
        /// or scale parameters.
        /// </summary>
        void DrawImage(GlobePoint center, Image img);
        void DrawImage(GlobePoint center, Angle azimuth, float scale, Image img);
        /// <summary>
        /// hAlign and vAlign are ints that set how the text sits around the device point of pos.
        /// </summary>
        void DrawText(GlobePoint pos, string text, int hAlign, int vAlign);

        #endregion

        #region Mapping methods

        /// <summary>
        /// The drawing surface.
        /// </summary>
        Graphics Graphics { get; set; }

        /// <summary>
        /// convert globe point to device point
        /// </summary>
        /// <param name="pos">globe point</param>
        /// <returns>device point (pixels)</returns>
        Point ToDev(GlobePoint pos);

        /// <summary>
        /// convert device point to globe point
        /// </summary>
        /// <param name="p">device point</param>
        /// <returns>globe point</returns>
        GlobePoint ToGlobe(Point p);

        /// <summary>
        /// get cursor position
        /// </summary>
        /// <returns></returns>
        GlobePoint Cursor();

        /// <summary>
        /// latitude distance in pixels
        /// </summary>
        /// <param name="pos">position</param>
        /// <param name="dist">distance</param>
        /// <returns>distance in pixels</returns>
        int LatPixels(GlobePoint pos, Distance dist);

        /// <summary>
        /// longitude distance in pixels
        /// </summary>
        /// <param name="pos">position</param>
        /// <param name="dist">distance</param>
        /// <returns>distance in pixels</returns>
        int LonPixels(GlobePoint pos, Distance dist);

        /// <summary>
        /// check if device point within circle of given pixels around center
        /// </summary>
        bool InCircle(GlobePoint pos, int radius, Point p);
        #endregion Mapping methods
    }
}

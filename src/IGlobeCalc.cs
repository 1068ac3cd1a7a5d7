namespace Torrimex.Navsuite.Geo
{
    /// <summary>
    /// The different types of curves that can be constructed between two positions.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming")]
    public enum Curve
    {
        GreatCircle, RhumbLine, Cartesian
    }

    /// <summary>
    /// Interface providing all globe calculations.
    /// An implementation of this interface is used by GlobeMap widget.
    /// </summary>
    public interface IGlobeCalc
    {
        /// <summary>
        /// test if two globe point are approximatively the same
        /// </summary>
        /// <param name="pos1">globe point 1</param>
        /// <param name="pos2">globe point 2</param>
        /// <param name="epsilon">max distance in degrees for the 2 globe points being identical</param>
        /// <returns></returns>
        bool Equal(GlobePoint pos1, GlobePoint pos2, double epsilon);

        /// <summary>
        /// test if given globe point refers to a pole position
        /// </summary>
        /// <param name="pos">globe point</param>
        /// <returns>true if north or south pole</returns>
        bool IsPole(GlobePoint pos);

        /// <summary>
        /// return true course from origin to position
        /// </summary>
        Angle Course(GlobePoint pos1, GlobePoint pos2);

        /// <summary>
        /// compute intermediate positions between two given globe points
        /// </summary>
        /// <param name="pos1">globe point 1</param>
        /// <param name="pos2">globe point 2</param>
        /// <param name="n">number of intermediate globe points to be computed (excluding pos1 and pos2)
        /// if 0 only pos1 and pos2 are provided
        /// if 1 pos1, pos2 and midpoint between these are provided;</param>
        /// <returns>an array having at least two elements (pos1 and pos2) containing the requested number of intermediate points</returns>
        GlobePoint[] IntermediatePositions(GlobePoint pos1, GlobePoint pos2, int n, bool addPos1Pos2);

        /// <summary>
        /// get distance from given positions
        /// </summary>
        Distance Length(GlobePoint pos1, GlobePoint pos2);

        /// <summary>
        /// get new location starting from pos with velocity vector vec for duration dur
        /// </summary>
        /// <param name="pos">start globe point</param>
        /// <param name="vec">velocity vector: direction and speed</param>
        /// <param name="dur">travel duration</param>
        /// <returns>new location</returns>
        GlobePoint Travel(GlobePoint pos, Vector vec, Duration dur);

        /// <summary>
        /// get new location starting from pos with course and distance dist
        /// </summary>
        /// <param name="pos">start globe point</param>
        /// <param name="course">direction of travel</param>
        /// <param name="dist">travel distance</param>
        /// <returns>new location</returns>
        GlobePoint Travel(GlobePoint pos, Angle course, Distance dist);

        /// <summary>
        /// get the track error
        /// </summary>
        /// <param name="pos1">round trip start globe point</param>
        /// <param name="pos2">round trip end globe point</param>
        /// <param name="x">reference position</param>
        /// <returns>great circle distance from reference position to closest globe point on any great circle passing through pos1 and pos2</returns>
        Distance CrossTrackDistance(GlobePoint pos1, GlobePoint pos2, GlobePoint x);

        /// <summary>
        /// get the progress along track
        /// </summary>
        /// <param name="pos1">start position of the track</param>
        /// <param name="pos2">end position of the track</param>
        /// <param name="x">show progress of this position</param>
        /// <returns></returns>
        Distance AlongTrackDistance(GlobePoint pos1, GlobePoint pos2, GlobePoint x);

        /// <summary>
        /// calculate cross track error and along track distance in ONE calculation (not multiple calls)
        /// </summary>
        /// <param name="pos1">start position of the track</param>
        /// <param name="pos2">end position of the track</param>
        /// <param name="x">show progress of this position</param>
        /// <param name="xtd">reference position to great circle distance</param>
        /// <param name="atd">distance along great circle at nearest point</param>
        void TrackDistance(GlobePoint pos1, GlobePoint pos2, GlobePoint x, out Distance xtd, out Distance atd);

        /// <summary>
        /// calculate the two closest globe points left and right of globe pos
        /// at distance xtd on a line perpendicular to the great circle passing
        /// through pos 1 and pos2 (following Thales theorem)
        /// </summary>
        /// <param name="p1">start globe point</param>
        /// <param name="p2">end globe point</param>
        /// <param name="xtd">distance of results from great circle</param>
        /// <returns></returns>
        GlobePoint[] CalculateOffsetPositions(GlobePoint p1, GlobePoint p2, Distance xtd);

        /// <summary>
        /// compute intermediate position of two courses from two different origins
        /// </summary>
        /// <param name="p1">position 1</param>
        /// <param name="crs1">course from position 1</param>
        /// <param name="p2">position 2</param>
        /// <param name="crs2">course from position 2</param>
        /// <param name="i3">result intermediate position 1</param>
        /// <param name="i4">result intermediate position 2</param>
        /// <returns>true if intersection, false otherwise (courses parallel)</returns>
        bool Intersection(GlobePoint p1, Angle crs1, GlobePoint p2, Angle crs2, out GlobePoint i3, out GlobePoint i4);

        /// <summary>
        /// calculate closest point of approach
        /// </summary>
        /// <param name="ourPos">our current position</param>
        /// <param name="ourVec">our current velocity vector</param>
        /// <param name="theirPos">their current position</param>
        /// <param name="theirVec">velocity vector of other mobile</param>
        /// <param name="ourCPA">on return, our position at CPA</param>
        /// <param name="theirCPA">on return, their position at CPA</param>
        /// <param name="tCPA">on return, time to / since CPA</param>
        /// <param name="distCPA">distance at CPA (separation)</param>
        void ClosestApproach(GlobePoint ourPos, Vector ourVec, GlobePoint theirPos, Vector theirVec, out GlobePoint ourCPA, out GlobePoint theirCPA, out Duration tCPA, out Distance distCPA);

        /// <summary>
        /// get closing speed
        /// </summary>
        /// <param name="ground">vector speed of our mobile</param>
        /// <param name="azimuth">direction to other mobile</param>
        /// <returns>speed at which other mobile is approaching our mobile</returns>
        Speed VelocityMadeGood(Vector ground, Angle azimuth);
    }
}

/*
 * Finds the point at an angle, in degrees, on a circle of a given radius around a center.
 */
using System;
using System.Drawing;

namespace WordInDOTNET
{
    public static class Common
    {
        public static PointF GetDotLocationByAngle(Point center, int radius, int angle)
        {
            float fx, fy;

            // For example, radius 5 and angle 90 from center (10,10) give about (10,15).
            fx = (float)(center.X + radius * Math.Cos((double)angle * Math.PI / 180.0));
            fy = (float)(center.Y + radius * Math.Sin((double)angle * Math.PI / 180.0));

            PointF pReturn = new PointF(fx, fy);

            return pReturn;
        }
    }
}

/*
 * Supplies angle constants in radians for each multiple of 15° from 0° to 360°. It also converts
 * between degrees and radians, formats a degree value as text, and folds a line's direction angle
 * into a fixed half-plane. The constants are fixed literals except PI and RAD180, which come from
 * Math.PI. Normalize compares angles against these constants, and ChBaseLine calls it to choose
 * one consistent direction for a line.
 */
using System;

namespace CadApiHelper.Geometry
{
    /// <summary>
    ///     Angulos em radianos
    /// </summary>
    public static class ChAngles
    {
        #region Public Properties

        public static double PI
        {
            get { return Math.PI; }
        }

        public static double RAD0
        {
            get { return 0; }
        }

        public static double RAD105
        {
            get { return 1.83259571459405; }
        }

        public static double RAD120
        {
            get { return 2.0943951023932; }
        }

        public static double RAD135
        {
            get { return 2.35619449019235; }
        }

        public static double RAD15
        {
            get { return 0.261799387799149; }
        }

        public static double RAD150
        {
            get { return 2.61799387799149; }
        }

        public static double RAD165
        {
            get { return 2.87979326579064; }
        }

        public static double RAD180
        {
            get { return PI; }
        }

        public static double RAD195
        {
            get { return 3.40339204138894; }
        }

        public static double RAD210
        {
            get { return 3.66519142918809; }
        }

        public static double RAD225
        {
            get { return 3.92699081698724; }
        }

        public static double RAD240
        {
            get { return 4.18879020478639; }
        }

        public static double RAD255
        {
            get { return 4.45058959258554; }
        }

        public static double RAD270
        {
            get { return 4.71238898038469; }
        }

        public static double RAD285
        {
            get { return 4.97418836818384; }
        }

        public static double RAD30
        {
            get { return 0.523598775598299; }
        }

        public static double RAD300
        {
            get { return 5.23598775598299; }
        }

        public static double RAD315
        {
            get { return 5.49778714378214; }
        }

        public static double RAD330
        {
            get { return 5.75958653158129; }
        }

        public static double RAD345
        {
            get { return 6.02138591938044; }
        }

        public static double RAD360
        {
            get { return 6.28318530717959; }
        }

        public static double RAD45
        {
            get { return 0.785398163397448; }
        }

        public static double RAD60
        {
            get { return 1.0471975511966; }
        }

        public static double RAD75
        {
            get { return 1.30899693899575; }
        }

        public static double RAD90
        {
            get { return 1.5707963267949; }
        }

        #endregion Public Properties

        #region Public Methods

        public static string DegreesToString(double degrees,
            ChStringDegreesFormat formato = ChStringDegreesFormat.DegreesMinutesSeconds)
        {
            // Floor makes negative inputs round down, so -10.5 gives -11° with 30' rather than
            // -10° -30'.
            // Whole seconds, truncated after rounding off the floating error: 12.5083° gives
            // 45029 s, i.e. 12° 30' 29"; 10.2° gives 36720 s, not 36719.
            var totalSeconds = (long) Math.Floor(Math.Round(3600 * degrees, 6));
            // Floor keeps the remainder non-negative, so numSeconds falls in 0..3599 and numMin
            // and numsec in 0..59 even for negative input. For -10.5° totalSeconds is -37800,
            // nGrad is -11 and numSeconds is 1800.
            var nGrad = (int) Math.Floor(totalSeconds / 3600.0);
            var numSeconds = (int) (totalSeconds - 3600L * nGrad);
            var numsec = numSeconds%60;
            var numMin = (int) Math.Floor(numSeconds/60.0);
            // Minutes and seconds are padded to two digits. Any format value not listed falls to
            // the full degrees, minutes and seconds form.
            switch (formato)
            {
                case ChStringDegreesFormat.Degrees:

                    return $"{nGrad}°";

                case ChStringDegreesFormat.DegreesMinutes:

                    return $"{nGrad}° {numMin:00}'";

                case ChStringDegreesFormat.DegreesMinutesSeconds:
                default:

                    return $"{nGrad}° {numMin:00}' {numsec:00}\"";
            }
        }

        /// <summary>
        /// Brings the angle into [0, 2π) by whole turns, then turns anything in (90°, 270°] by half
        /// a turn. The result therefore lies in [0°, 90°] or (270°, 360°): 135° comes back as 315°,
        /// 200° as 20° and 270° as 90°. This suits undirected lines, where both senses describe the
        /// same line.
        /// </summary>
        public static double Normalize(double angle)
        {
            while (angle >= RAD360)
            {
                angle -= RAD360;
            }
            while (angle < RAD0)
            {
                angle += RAD360;
            }
            if ((angle > RAD90) && (angle <= RAD270))
            {
                return angle >= RAD180 ? angle - RAD180 : angle + RAD180;
            }
            return angle;
        }

        /// <summary>
        /// Plain scaling by 180/π with no wrapping, so 3π gives 540° and negative angles stay
        /// negative.
        /// </summary>
        public static double ToDegrees(double radiansAngle)
        {
            return radiansAngle*180/PI;
        }

        public static double ToRad(double degreesAngle)
        {
            return degreesAngle*PI/180;
        }

        #endregion Public Methods
    }
}

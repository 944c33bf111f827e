// Holds a shape together with the coordinates to draw it with the background drawing device.

namespace VImportNIF
{
    /// <summary>
    /// Plain mutable record: each property reads and writes its own backing field directly, with no
    /// checks or conversions, so any value, including a negative size, is stored as given.
    /// </summary>
    class Backgroundshape
    {
        private double PositionToX;
        private double PositionToY;
        private double SizeToX;
        private double SizeToY;
        private short TypeOfDevice;
        private short IdentityNumberShape;
        /// <summary>
        /// The constructor assigns nothing, so a new instance has both positions, both sizes and
        /// both short identifiers at 0 until a caller sets them.
        /// </summary>
        public Backgroundshape()
        {
        }
        public double PosX
        {
            get
            {
                return PositionToX;
            }
            set
            {
                PositionToX = value;
            }
        }
        public double PosY
        {
            get
            {
                return PositionToY;
            }
            set
            {
                PositionToY = value;
            }
        }
        public double SizeX
        {
            get
            {
                return SizeToX;
            }
            set
            {
                SizeToX = value;
            }
        }
        public double SizeY
        {
            get
            {
                return SizeToY;
            }
            set
            {
                SizeToY = value;
            }
        }
        /// <summary>
        /// ShapeId and DeviceType are short, so a caller holding an int must cast it into the
        /// -32768..32767 range before assigning.
        /// </summary>
        public short ShapeId
        {
            get
            {
                return IdentityNumberShape;
            }
            set
            {
                IdentityNumberShape = value;
            }
        }
        public short DeviceType
        {
            get
            {
                return TypeOfDevice;
            }
            set
            {
                TypeOfDevice = value;
            }
        }
    }
}

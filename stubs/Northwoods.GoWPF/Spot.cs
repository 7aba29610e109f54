// Stands in for GoXam's Spot: a side of a node a port sits on.
namespace Northwoods.GoXam
{
    public struct Spot
    {
        /// <summary>
        /// GoXam's Spot holds X, Y and offsets; this stub keeps only a side number.
        /// </summary>
        private readonly int _side;

        private Spot(int side)
        {
            this._side = side;
        }

        public static Spot None
        {
            get { return new Spot(0); }
        }

        public static Spot LeftSide
        {
            get { return new Spot(1); }
        }

        public static Spot RightSide
        {
            get { return new Spot(2); }
        }

        public static bool operator ==(Spot a, Spot b)
        {
            return a._side == b._side;
        }

        public static bool operator !=(Spot a, Spot b)
        {
            return a._side != b._side;
        }

        public override bool Equals(object obj)
        {
            return obj is Spot && ((Spot)obj)._side == this._side;
        }

        public override int GetHashCode()
        {
            return this._side;
        }
    }
}

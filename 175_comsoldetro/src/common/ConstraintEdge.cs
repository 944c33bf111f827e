using System;
using System.Runtime.Serialization;
using com.soldetro.graph;

namespace com.soldetro.common
{
    /// <summary>
    /// An edge of a constraint graph. In addition to a plain edge it holds a
    /// <tt>weight</tt>, the distance that must be kept between the sides its
    /// end nodes represent. An undefined weight is stored as NaN.
    /// </summary>
    [Serializable]
    public class ConstraintEdge : TSEdge
    {
        /// <summary>
        /// NaN marks an undefined weight, as used for alignment edges. Any arithmetic involving it
        /// also yields NaN.
        /// </summary>
        private double weight;

        /// <summary>
        /// Returns the weight of the edge.
        /// @return     the weight of the edge
        /// </summary>
        public virtual double GetWeight()
        {
            return weight;
        }

        /// <summary>
        /// Checks whether the weight of the edge is undefined.
        /// 
        /// @return true if <tt>weight</tt> is NaN, false otherwise.
        /// </summary>
        public virtual bool IsWeightUndefined()
        {
            return double.IsNaN(weight);
        }

        /// <summary>
        /// Sets the weight of the edge.
        /// 
        /// @param weight the edge weight
        /// </summary>
        public virtual void SetWeight(double weight)
        {
            this.weight = weight;
        }

        /// <summary>
        /// Makes the weight of the edge undefined.
        /// </summary>
        public virtual void ClearWeight()
        {
            weight = double.NaN;
        }

        /// <summary>
        /// Constructs a constraint edge.
        /// </summary>
        public ConstraintEdge()
        {
        }

        protected ConstraintEdge(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

using System;
using DigitalRune.Mathematics.Algebra;

namespace _meldaLor
{
    /// <summary>
    /// Defines in which reference frame the normal of a particle billboard is set.
    /// </summary>
    public class ParticleBillboardOrientation
    {
        // Built-in shader parameters.
        public const string ViewPlaneAlignedNormal = "ViewPlaneAlignedNormal";
        public const string ViewpointOrientedNormal = "ViewpointOrientedNormal";


        /// <summary>
        /// The normal is set to (0, 0, 1) in view space.
        /// </summary>
        public static readonly ParticleBillboardOrientation ScreenAligned = new ParticleBillboardOrientation
        {
            NormalParameter = null,
            AxisParameter = null,
            IsAxisInViewSpace = true,
            IsAxisFixed = false,

            _isReadOnly = true
        };


        /// <summary>
        /// The normal is the view-plane normal.
        /// </summary>
        /// <remarks>
        /// The view-plane normal is the negative view direction.
        /// </remarks>
        public static readonly ParticleBillboardOrientation ViewPlaneAligned = new ParticleBillboardOrientation
        {
            NormalParameter = null,
            AxisParameter = null,
            IsAxisInViewSpace = false,
            IsAxisFixed = false,

            _isReadOnly = true
        };


        /// <summary>
        /// The normal points from the particle system's origin to the camera.
        /// </summary>
        public static readonly ParticleBillboardOrientation ViewpointOriented = new ParticleBillboardOrientation
        {
            NormalParameter = ViewpointOrientedNormal, // uniform float3 ViewpointOrientedNormal;
            AxisParameter = null,
            IsAxisInViewSpace = false,
            IsAxisFixed = false,

            _isReadOnly = true
        };


        /// <summary>
        /// The particles are aligned on the positive y-axis of the particle system.
        /// </summary>
        public static readonly ParticleBillboardOrientation AxialUp = new ParticleBillboardOrientation
        {
            NormalParameter = null,
            AxisParameter = null,
            IsAxisInViewSpace = false,
            IsAxisFixed = true,

            _isReadOnly = true
        };


        /// <summary>
        /// Object initializers assign in written order, so each preset sets _isReadOnly last.
        /// Setting it earlier would make the following setters throw. Instances made with new start
        /// writable.
        /// </summary>
        private bool _isReadOnly;
        private string _normalParameter;
        private string _axisParameter;
        private bool _isAxisInViewSpace;
        private bool _isAxisFixed;


        public string NormalParameter
        {
            get { return _normalParameter; }
            set
            {
                ThrowIfReadOnly();
                _normalParameter = value;
            }
        }


        public string AxisParameter
        {
            get { return _axisParameter; }
            set
            {
                ThrowIfReadOnly();
                _axisParameter = value;
            }
        }


        public bool IsAxisInViewSpace
        {
            get { return _isAxisInViewSpace; }
            set
            {
                ThrowIfReadOnly();
                _isAxisInViewSpace = value;
            }
        }


        public bool IsAxisFixed
        {
            get { return _isAxisFixed; }
            set
            {
                ThrowIfReadOnly();
                _isAxisFixed = value;
            }
        }


        /// <summary>
        /// Throws an <see cref="InvalidOperationException"/> if this is a read-only instance.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Cannot change property. This ParticleBillboardOrientation instance is read-only.
        /// </exception>
        private void ThrowIfReadOnly()
        {
            if (_isReadOnly)
                throw new InvalidOperationException("Cannot change property. This ParticleBillboardOrientation instance is read-only.");
        }

        /// <summary>
        /// Orientations with the axis in view space sort after the others; a fixed axis sorts
        /// before a free one. For example, ScreenAligned compares greater than AxialUp. Parameter
        /// names are ignored, so ViewPlaneAligned and ViewpointOriented compare equal. A null
        /// argument throws.
        /// </summary>
        public int CompareTo(ParticleBillboardOrientation other)
        {
            if (IsAxisInViewSpace != other.IsAxisInViewSpace)
                return IsAxisInViewSpace ? 1 : -1;

            if (IsAxisFixed != other.IsAxisFixed)
                return IsAxisFixed ? -1 : 1;

            return 0;
        }
    }
}

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Marks a field to be read and written through the named property or method; dirty flags a
    /// change to apply.
    /// </summary>
    public sealed class GetSetAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the property or method to be used for the marked
        /// getter and/or setter.
        /// </summary>
        public readonly string name;

        public bool dirty;

        /// <param name="name">
        /// The name of the property or method to be used for the marked getter
        /// and/or setter.
        /// </param>
        public GetSetAttribute(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Holds a lower bound for a float field; the drawer applies it.
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// The minimum value to which the corresponding field will be
        /// constrained.
        /// </summary>
        public readonly float min;

        /// <param name="min">
        /// The minimum value to which the corresponding field will be
        /// constrained.
        /// </param>
        public MinAttribute(float min)
        {
            this.min = min;
        }
    }

    /// <summary>
    /// Names the method that draws the trackball control in the inspector.
    /// </summary>
    public sealed class TrackballAttribute : PropertyAttribute
    {
        /// <summary>
        /// The method responsible for drawing the trackball button in the
        /// inspector.
        /// </summary>
        public readonly string method;

        /// <param name="method">
        /// The method responsible for drawing the trackball button in the
        /// inspector.
        /// </param>
        public TrackballAttribute(string method)
        {
            this.method = method;
        }
    }

    /// <summary>
    /// Marker with no data; it only tags a field so a drawer can group trackballs.
    /// </summary>
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
    }
}

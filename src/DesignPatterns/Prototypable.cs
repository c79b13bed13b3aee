namespace DesignPatterns
{
    /// <summary>
    /// Interface which provides functionality for drawing objects from this class 
    /// and turning general class to an object
    /// providing additional functionality
    /// </summary>
    /// <typeparam name="DataContainerType">Type of the class which provides additional functionality for the base class</typeparam>
    public interface Prototypable<DataContainerType>
    {
        /// <summary>
        /// Initializing the structure for drawing
        /// </summary>
        /// <param name="dataContainer">Additional parameters</param>
        DataContainerType GetPrototype(DataContainerType dataContainer);

        /// <summary>
        /// Initializing the class with the desired module for future control
        /// </summary>
        /// <param name="dataContainer">Control module of the class</param>
        void Construct(DataContainerType dataContainer);
    }
}

namespace VelviRix.Client
{
    /// <summary>
    /// Available enumerated value of Protocol's data types.
    /// </summary>
    internal enum GpType : byte
    {
        //Primitive types

        /// <summary>Indicates null value.</summary>
        Unknown = 0,

        //Complex types

        /// <summary>
        /// A one dimensional, zero indexed (i.e. C#-style) Array.
        /// </summary>
        Array = 121, // 'y'

        /// <summary>Converts to <see cref="System.Boolean"/>.<br/>Contains either <c>true</c> or <c>false</c>.</summary>
        Boolean = 111, // 'o'

        /// <summary>Converts to <see cref="System.Byte"/>.</summary>
        Byte = 98, // 'b'

        /// <summary>
        /// A one dimensional, zero indexed <see cref="System.Byte"/> Array.
        /// </summary>
        ByteArray = 120, // Same as Array but with byte

        /// <summary>A one dimensional, zero indexed (i.e. C#-style) Array where each value can contain any type that Protocol can serialize.</summary>
        ObjectArray = 122, // 'z'

        /// <summary>Converts to <see cref="System.Int16"/>.</summary>
        Short = 107,  // 'k'

        /// <summary>Converts to <see cref="System.Single"/>.</summary>
        Float = 102, // 'f'

        /// <summary>
        /// Represents a Dictionary.
        /// </summary>
        Dictionary = 68, // 'D'

        /// <summary>Converts to <see cref="System.Double"/>.</summary>
        Double = 100, // 'd'

        /// <summary>Represents a Hashtable of key-value pairs.</summary>
        Hashtable = 104, // 'h'

        /// <summary>Converts to <see cref="System.Int32"/>.</summary>
        Integer = 105, // 'i'

        /// <summary>
        /// A one dimensional, zero indexed Array of type <see cref="System.Int32"/>.
        /// </summary>
        IntegerArray = 110, // 'n'

        /// <summary>Converts to <see cref="System.Int64"/>.</summary>
        Long = 108, // 'l'

        /// <summary>Represents a string.</summary>
        String = 115, // 's'

        /// <summary>
        /// A one dimensional, zero indexed (i.e. C#-style) Array of type <see cref="System.String"/>.
        /// </summary>
        StringArray = 97, // 'a'

        /// <summary>
        /// Represents a custom type.
        /// </summary>
        Custom = 99, // 'c'

        /// <summary>Indicates that the value is null.</summary>
        Null = 42, // '*'

        /// <summary>
        /// Members are not in numeric order, so a new code must be checked against every listed
        /// value, not only its neighbours.
        /// </summary>
        EventData = 101, // 'e'

        /// <summary>
        /// OperationRequest is 113 and OperationResponse 112; their listed order does not change
        /// these values.
        /// </summary>
        OperationRequest = 113, // 'q'

        /// <summary>
        /// Values are explicit, so reordering members is harmless; changing a number changes the
        /// type code.
        /// </summary>
        OperationResponse = 112, // 'p'
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CytaDor
{
    /// <summary>
    /// A serializable table of rows of one type, the base of the device parameter collections.
    /// It is a data contract rather than a collection, so a derived class can carry its own
    /// [DataContract]; IsReference matches the derived classes, as the serializer requires.
    /// </summary>
    [DataContract(Name = "DataTableOf{0}", IsReference = true)]
    public class DataTable<T>
    {
        [DataMember]
        public List<T> Rows { get; set; } = new List<T>();
    }
}

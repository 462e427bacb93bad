/*
 * XML root of a saved production test log: an Entries list whose items are written as obj, Comment
 * or Error elements according to their runtime type, plus a FileVersion field.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CytaDor.ProductionTests.TestLog
{
    [XmlRoot("ProductionTestLog")]
    public class ProductionTestLogxml
    {
        [XmlArray("Entries")]
        [XmlArrayItem("obj", typeof(productionTestObj))]
        [XmlArrayItem("Comment", typeof(productionTestComment))]
        [XmlArrayItem("Error", typeof(productionTestError))]
        public List<productionTestObj> entries;
        public int FileVersion = 1;

        public ProductionTestLogxml()
        {
            entries = new List<productionTestObj>();
        }
    }
}

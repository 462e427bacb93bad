/*
 * Holds one production test request: the id and optional data sent to the unit, the check applied
 * to its reply, optional hooks run before and after sending, and a Sent flag.
 */
using System.Collections.Generic;
using System.Threading;

namespace CytaDor.ProductionTests
{
    public class ProductionTestInfo
    {
        public byte TestId { get; set; }
        public List<byte> OptionalData { get; set; }
        public ConfirmTestDelegate ConfirmTestCondition { get; set; }
        public List<byte> Result { get; set; }
        public PostTestDelegate PostTestEvent { get; set; }
        public PostTestDelegate PreTestEvent { get; set; }
        public bool Sent { get; set; }

        public ProductionTestInfo(byte testId)
        {
            OptionalData = new List<byte>();
            TestId = testId;
            Sent = false;
        }
    }
}

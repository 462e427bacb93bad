/*
 * Defines the test error and result enums, and the callbacks for measuring, post-processing and
 * confirming a test; two of those callbacks take a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;

namespace CytaDor.ProductionTests
{
    public enum TestErrorsEnum
    {
        Canceled,
        Exeption,
        None
    }
    public enum TestResult
    {
        TEST_ERROR,
        TEST_FAIL,
        TEST_NO_ANSWER,
        TEST_SUCCESS,
        TEST_CANCELED,
    }

    public delegate TestResult MeassureTestDelegate(ITest test, CancellationToken token);
    public delegate bool PostTestDelegate(ITest test, ProductionTestInfo info, CancellationToken cancelToken);
    public delegate bool ConfirmTestDelegate(ITest test, List<byte> TestReslut);
    public delegate bool LetTestPartDelegate();


}

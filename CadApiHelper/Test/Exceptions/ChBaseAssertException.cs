using System;

namespace CadApiHelper
{
    namespace Test.Exceptions
    {
        /// <summary>
        /// Failure of a test assertion; ChUnitTestManager shows its message, its stack trace and
        /// the assert's own description of what was expected and what was found.
        /// </summary>
        public class ChBaseAssertException : Exception
        {
            public ChBaseAssertException(string message, string baseAssertMessage) : base(message)
            {
                BaseAssertMessage = baseAssertMessage;
            }

            public string BaseAssertMessage { get; }
        }
    }
}

using System;

namespace Scada.WebEngine.Compiler
{
    /// <summary>
    ///     Thrown when a compile operation ends with fatal errors or errors.
    /// </summary>
    public class CompilerException : Exception
    {
        public CompilerException(string message)
            : base(message)
        {
        }
    }
}

// Part of the engine stand-in (stubs/MiviTro): the error the engine's objects throw for calls they cannot serve.
using System;

namespace MiviTro.Professional.Exceptions
{
    public class vdGeneralException : Exception
    {
        public vdGeneralException(string message) : base(message) { }
    }
}

using System;
using log4net;

namespace Plus.Core
{
    /// <summary>
    /// Registra los errores del rol y de los websockets sin cortar lo que se estaba haciendo.
    /// </summary>
    public static class ExceptionLogger
    {
        private static readonly ILog log = LogManager.GetLogger("Plus.Core.ExceptionLogger");

        public static void LogRoleplayException(Exception Excepcion)
        {
            log.Error("Error de rol", Excepcion);
        }

        public static void LogSocketsException(Exception Excepcion)
        {
            log.Error("Error de websockets", Excepcion);
        }
    }
}

/*
 * Ninject interceptor that writes trace entries around each intercepted call: the signature with
 * argument values before, the return value or completion after, and the exception when one
 * escapes. Every log step checks IsTraceEnabled first, so with tracing off no signature text is
 * built.
 */
using Ninject.Extensions.Interception;
using System;
using System.Text;

namespace Melrotra.Logging
{
    public class MethodTraceLogInterceptor : IInterceptor
    {
        private readonly ILogger logger;

        public MethodTraceLogInterceptor(ILogger logger)
        {
            this.logger = logger;
        }

        public void Intercept(IInvocation invocation)
        {
            try
            {
                BeforeInvoke(invocation);
                invocation.Proceed();
                AfterInvoke(invocation);
            }
            catch (Exception e)
            {
                OnError(invocation, e);
                // A bare throw keeps the original stack trace, so the caller sees the exception as
                // if the call were not intercepted.
                throw;
            }
        }

        /// <summary>
        /// Builds text of the shape String Ns.Type.Get(key = a, count = 3) from the reflected
        /// method and the actual argument values.
        /// </summary>
        private static string GetMethodSignature(IInvocation invocation)
        {
            var returnTypeName = invocation.Request.Method.ReturnType.Name;
            var declaringClassFullName = invocation.Request.Method.DeclaringType.GuardedDereference(x => x.FullName);
            var invokedMethodName = invocation.Request.Method.Name;
            var arguments = GetArguments(invocation);

            return returnTypeName + " " + declaringClassFullName + "." + invokedMethodName + "(" + arguments + ")";
        }

        /// <summary>
        /// Pairs each parameter name with the argument at the same index, each followed by ", ",
        /// then drops the last separator. Parameters key and count with values a and 3 give "key =
        /// a, count = 3". A parameterless method leaves an empty builder, which the length check
        /// leaves alone.
        /// </summary>
        private static string GetArguments(IInvocation invocation)
        {
            var methodParameterInfos = invocation.Request.Method.GetParameters();
            var argumentBuilder = new StringBuilder();
            for (var i = 0; i < methodParameterInfos.Length; i++)
            {
                argumentBuilder.Append(methodParameterInfos[i].Name);
                argumentBuilder.Append(" = ");
                argumentBuilder.Append(invocation.Request.Arguments[i]);
                argumentBuilder.Append(", ");
            }

            if (argumentBuilder.Length > 2)
            {
                argumentBuilder.Length -= 2;
            }

            return argumentBuilder.ToString();
        }

        private void BeforeInvoke(IInvocation invocation)
        {
            if (!logger.IsTraceEnabled)
            {
                return;
            }

            var methodSignature = GetMethodSignature(invocation);
            logger.Trace("executing '{0}'.", methodSignature);
        }

        private void AfterInvoke(IInvocation invocation)
        {
            if (!logger.IsTraceEnabled)
            {
                return;
            }

            var methodSignature = GetMethodSignature(invocation);
            // Void methods have no value to report, so they get only the completion line.
            if (invocation.Request.Method.ReturnType != typeof(void))
            {
                logger.Trace("executed '{0}' with return value = '{1}'.", methodSignature, invocation.ReturnValue);
                return;
            }

            logger.Trace("executed '{0}'.", methodSignature);
        }

        private void OnError(IInvocation invocation, Exception exception)
        {
            if (!logger.IsTraceEnabled)
            {
                return;
            }

            var methodSignature = GetMethodSignature(invocation);
            logger.Trace(exception, "executed '{0}' with exception.", methodSignature);
        }
    }
}

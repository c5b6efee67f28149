/*
 * Writes tagged log lines to the console. Each line is prefixed with the current time of day and
 * the level. Error also prints the method name of every frame on the current call stack.
 */
using System;
using System.Diagnostics;

namespace CommonTools
{
    /**
     * 提供调试信息
     */
    public class Log
    {
        private static void logWithDate(string data){
            Console.WriteLine(DateTime.Now.TimeOfDay.ToString()+" " + data);
        }

        public static void Debug(string tag,string log)
        {
            logWithDate("<<Debug>>   <" +tag+"> === " +log);
        }

        public static void Info(string tag, string log)
        {
            logWithDate("<<Info>>   <" + tag + "> === " + log);
        }

        public static void Warn(string tag, string log)
        {
            logWithDate("<<Warn>>   <" + tag + "> === " + log);
        }

        public static void Error(string tag, string log)
        {
            logWithDate("<<Error>>   <" + tag + "> === " + log);
            PrintTraceBack();
        }

        /**
         * 输出追踪堆栈
         */
        private static void PrintTraceBack()
        {
            // The trace is captured here, so the first frames printed are PrintTraceBack and Error
            // themselves, followed by their callers.
            StackTrace tr = new StackTrace();
            foreach (StackFrame sf in tr.GetFrames())
                Console.WriteLine(sf.GetMethod().Name);
        }
    }
}

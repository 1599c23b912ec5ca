/*
 * Process-wide static error counter, starting at zero, that callers increment and read.
 */
using UnityEngine;

public class ErrorsManager
{
    private static int errorsCount = 0;

    public static void IncrementError()
    {
        ErrorsManager.errorsCount++;
    }

    public static int ErrorsCount()
    {
        return ErrorsManager.errorsCount;
    }
}

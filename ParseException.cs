/*
 * Exception for parse failures, always built with one fixed resource message.
 */
using System;

internal sealed class ParseException : ApplicationException
{
    public ParseException() :
        base(ResourceStrings.GetString(23526979))
    {
    }
}

/*
 * Kinds of token for conditions, plus the start, end and invalid markers.
 */
using System;

namespace NLog.Conditions
{
    internal enum ConditionTokenType
    {
        EOF,
        BOF,
        Number,
        String,
        Keyword,
        Whitespace,
        /// <summary>
        /// Members declared between FirstPunct and LastPunct are the operator and punctuation
        /// kinds.
        /// </summary>
        FirstPunct,
        LT,
        GT,
        LE,
        GE,
        EQ,
        NE,
        LeftParen,
        RightParen,
        Dot,
        Comma,
        Not,
        And,
        Or,
        LastPunct,
        Invalid
    }
}

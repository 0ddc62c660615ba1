/*
 * Text helpers for line breaking. WordWrap cuts the text at each CRLF and breaks any piece longer
 * than the width at the last whitespace that fits, using BreakLine to find that point. Every line
 * it writes ends with CRLF. BreakByNewLine splits on an in-text marker and rejoins the pieces with
 * the platform line ending.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Wrapping большого текста.
/// </summary>
public static class StringUtil
{   
	public const int MAX_LENGTH = 512;
    public const string NEW_LINE = "\r\n";

    private const string NEWLINE = "#@#";

    private static string[] Wrap(string text, int maxLength)
    {
        text = text.Replace("\n", " ");
        text = text.Replace("\r", " ");
        text = text.Replace(".", ". ");
        text = text.Replace(">", "> ");
        text = text.Replace("\t", " ");
        text = text.Replace(",", ", ");
        text = text.Replace(";", "; ");

        text = text.Replace(" ", " ");
        text = text.Replace(" ", " ");

        string[] words = text.Split(' ');
        int currentLength = 0;
        ArrayList list = new ArrayList(text.Length / maxLength);
        string buffer = string.Empty;
        bool isTag = false;

        foreach (string word in words)
        {
            if (word.Length > 0)
            {
                if (word.Substring(0, 1) == "<")
                {
                    isTag = true;
                }

                if (isTag)
                {
                    if (buffer.EndsWith("."))
                    {
                        buffer += word;
                    }
                    else
                    {
                        buffer = buffer + " " + word;
                    }

                    if (word.IndexOf(">") > -1)
                    {
                        isTag = false;
                    }
                }
                else if (currentLength + word.Length + 1 < maxLength)
                {
                    buffer = buffer + " " + word;
                    currentLength += word.Length + 1;
                }
                else
                {
                    list.Add(buffer);
                    buffer = word;
                    currentLength = word.Length;
                }
            }
        }

        if (buffer != string.Empty)
        {
            list.Add(buffer);
        }

        string[] lines = new string[list.Count];
        list.CopyTo(lines, 0);
        return lines;
    }

    public static string WordWrap(string text, int width)
    {
        int pos, next;
        StringBuilder sb = new StringBuilder();

        if (width < 1)
        {
            // A width below 1 returns the text as it is.
            return text;
        }

        for (pos = 0; pos < text.Length; pos = next)
        {
            int eol = text.IndexOf(NEW_LINE, pos);

            if (eol == -1)
            {
                // With no further CRLF, the rest of the text is the last line.
                next = eol = text.Length;
            }
            else
            {
                next = eol + NEW_LINE.Length;
            }

            if (eol > pos)
            {
                do
                {
                    int len = eol - pos;

                    if (len > width)
                    {
                        // Over-long pieces break where BreakLine says: "aaa bbb ccc" at width 5
                        // gives "aaa", "bbb" and "ccc", each followed by CRLF, the last one too.
                        len = BreakLine(text, pos, width);
                    }

                    sb.Append(text, pos, len);
                    sb.Append(NEW_LINE);


                    pos += len;

                    // Whitespace after a break is skipped so the next piece does not start with
                    // it.
                    for (; pos < eol && char.IsWhiteSpace(text[pos]); pos++) ;
                }
                while (eol > pos);
            }
            else
            {
                // An empty line between two CRLFs stays a lone CRLF.
                sb.Append(NEW_LINE);
            }
        }

        return sb.ToString();
    }

    public static string BreakByNewLine(string text)
    {
        StringBuilder sb = new StringBuilder();

        // Empty pieces are dropped, so two markers in a row give no blank line; each piece is
        // ended by AppendLine.
        string[] linesArray = SplitString(text, NEWLINE);
        for (int i = 0; i < linesArray.Length; i++)
        {
            sb.AppendLine(linesArray[i]);
        }

        return sb.ToString();
    }

    private static string[] SplitString(string source, string splitter)
    {
        string[] sep = new string[] { splitter };
        return source.Split(sep, StringSplitOptions.RemoveEmptyEntries);
    }

    private static int BreakLine(string text, int pos, int max)
    {
        int i = max - 1;

        // Scans back from the last character that fits to the last whitespace. If there is none,
        // it returns max and the word is cut there.
        for (; i >= 0 && !char.IsWhiteSpace(text[pos + i]); i--)
        { }

        if (i < 0)
        {
            return max;
        }

        // Then it skips back over that whitespace run, so the returned length ends at the last
        // non-space character; for "aaa bbb" and max 5 this is 3.
        for (; i >= 0 && char.IsWhiteSpace(text[pos + i]); i--)
        { }

        return i + 1;
    }
}

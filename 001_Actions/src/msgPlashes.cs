/*
 * Shows text from ShowPlases.onTextChange in a child TextMesh, wrapped at _maxLenth characters per
 * line, and plays the "msgPlashes1" animation on click. It subscribes in Start and unsubscribes in
 * OnDestroy, so only live objects receive the static event. WordWrap turns line breaks into spaces
 * and breaks the text at the last whitespace before the width, or hard at the width when a run has
 * no whitespace, ending every line with CRLF. Wrap is a separate splitter that keeps markup tags
 * within one line.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class msgPlashes : MonoBehaviour 
{	
	protected const string _newline = "\r\n";
	
	[SerializeField]
	private int _maxLenth = 512;
	
	void Start ()
	{
		ShowPlases.onTextChange += TextChange;
	}
	
	void OnDestroy ()
	{
		ShowPlases.onTextChange -= TextChange;
	}
	
	void TextChange (GameObject sender, PlashesEventArgs e)
	{
		TextMesh textMesh = gameObject.GetComponentInChildren<TextMesh> ();
		textMesh.text = WordWrap (e.text, _maxLenth);
	}
	
	
	void OnMouseDown () 
	{
		animation.Play ("msgPlashes1");
	}

	
	#region 		Help Class
	
	public static string[] Wrap(string text, int maxLength)
	{
		text = text.Replace ("\n", " ");
		text = text.Replace ("\r", " ");		
		
		// Spaces after punctuation and '>' give Split break points; doubled spaces become empty
		// words, which are skipped below.
		text = text.Replace (".", ". ");
		text = text.Replace (">", "> ");
		text = text.Replace ("\t", " ");
		text = text.Replace (",", ", ");
		text = text.Replace (";", "; ");
		text = text.Replace (" ", " ");
		text = text.Replace (" ", " ");
		
		string [] words = text.Split (' ');
		int lineLength = 0;
		// Only an initial capacity: 1000 characters at width 100 reserve 10 lines; a maxLength of
		// 0 throws here.
		ArrayList lines = new ArrayList (text.Length / maxLength);
		string line = string.Empty;
		bool tagOpened = false;
		foreach (string word in words) 
		{
		
			if (word.Length > 0)
			{

				if (word.Substring (0, 1) == "<")
				{
					tagOpened = true;
				}
				
				// While a tag is open, words are appended regardless of length until one contains
				// '>', so a tag is never split and its length is not added to lineLength.
				if (tagOpened)
				{
					if (line.EndsWith (".") )
					{
						line += word;
					}
					else
					{
						line += " " + word;
					}
					if (word.IndexOf (">") > -1)
						tagOpened = false;
					
				}
				else
				{
					// Counts one space per word: at maxLength 10 with lineLength 5, a 4-letter
					// word makes 10, which is not below 10, so it starts a new line.
					if (lineLength + word.Length + 1< maxLength)
					{
						line += " " + word;
						lineLength += (word.Length + 1);
					}
					else
					{
						lines.Add (line);
						line = word;
						lineLength = word.Length;
					}
				}
				
			}
		}
		
		if (line != string.Empty)
		{
			lines.Add (line);
		}
		
		string [] result = new string [lines.Count];
		lines.CopyTo (result, 0);
		
		return result;
	}	


	public static string WordWrap(string text, int width)
	{
		// With newlines replaced first, the CRLF search below finds none and the whole text is
		// handled as one line.
		text = text.Replace ("\n", " ");
		text = text.Replace ("\r", " ");
		
		int pos, next;
		StringBuilder sb = new StringBuilder();

		// Lucidity check
		if (width < 1)
			return text;


		// Parse each line of text
		for (pos = 0; pos < text.Length; pos = next)
		{
			// Find end of line
			int eol = text.IndexOf(_newline, pos);
			
			if (eol == -1)
				next = eol = text.Length;
			else
				next = eol + _newline.Length;
			
			// Copy this line of text, breaking into smaller lines as needed
			if (eol > pos)
			{
				do 
				{
					int len = eol - pos;
					
					// Width 10 on "hello big world": BreakLine returns 9, "hello big" is emitted,
					// the space is skipped and "world" follows on its own line.
					if (len > width)
					{
						len = BreakLine(text, pos, width);
					}

					sb.Append(text, pos, len);
					sb.Append(_newline);
					
					// Trim whitespace following break
					pos += len;
					
					while (pos < eol && Char.IsWhiteSpace(text[pos]))
						pos++;
					
				} while (eol > pos);
			}
			else sb.Append(_newline); // Empty line
		}
		
		return sb.ToString();
	}

	public static int BreakLine(string text, int pos, int max)
	{	// Find last whitespace in line
		
		int i = max-1;
		
		while (i >= 0 && !Char.IsWhiteSpace(text[pos + i]))
			i--;
		
		
		// With no whitespace in the window, the word is cut hard at max characters.
		if (i < 0)
		{
			return max;
		}
		
		// Find start of whitespace
		
		while (i >= 0 && Char.IsWhiteSpace(text[pos + i]))
			i--;
		
		// Return length of text before whitespace
		return i + 1;
	}
	#endregion
}

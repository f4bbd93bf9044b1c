/*
 * Converts between lists of Named_Field objects and text in which each field is a name, an
 * optional id, and either a value after '=' or a brace-enclosed list of nested fields. Writing
 * recurses through Create_Field_String and Process_List_In, and the mode string picks the end
 * character and whether spacing, newlines and indentation are added. Reading puts the input in FS
 * and consumes it from the front. TestNext classifies the next character, SkipNext removes it
 * using the width TestNext left in bump, and the other helpers build on that pair.
 * Process_Field_Out calls Get_Next_Named_Field again for nested lists.
 */
using System;
using System.Collections;

namespace WelteVan
{
	/// <summary>
	/// Summary description for Named_Field_String.
	/// </summary>
	public class Named_Field_String
	{
		private string fs ="";
		public bool Error_Detected;
		/// <summary>
		/// Number of characters the next SkipNext removes: 1, or 2 when TestNext saw a CR followed
		/// by LF. Every GetTestChar call resets it to 1, so nothing may test another position
		/// between TestNext and SkipNext.
		/// </summary>
		private int bump;

		/// <summary>
		/// Set on each write call by Set_Field_String_Mode. net picks the separator as the end
		/// character; fmt adds spacing, newlines and indentation.
		/// </summary>
		private bool net;
		private bool fmt;

		// Default values of Field_String formatting
		public char Named_Field_Separator = ';';
		public char Named_Field_Terminator = '\n';
		private char named_Field_Row_Terminator = '\n';
		private char named_Field_Block_Delimiter_Opening = '{';
		private char named_Field_Block_Delimiter_Closing = '}';

		/// <summary>
		/// Nesting level used for indentation. Each list adds two levels, one for its braces and
		/// one for its contents.
		/// </summary>
		private int fmt_depth;
		private string fmt_prefix = "    ";
		private string nl_out = "\r\n";

		public Named_Field_String()
		{
		}

		// Convert Named_Field ArrayList to Field_String
		public string Create_Field_String(ArrayList al, string m)
		{
			// Concatenates the text of each field, so an empty list gives an empty string.
			string s = "";
			foreach(Named_Field nf in al)
			{
				s += Create_Field_String(nf,m);
			}
			return s;
		}

		// Convert Named_Field to Field_String
		public string Create_Field_String(Named_Field nf, string m)
		{
			char ss = new char();
			Set_Field_String_Mode(m);	// If valid m, set formatting

			// Examples for a field named Port with value 5000. Normal mode gives Port=5000
			// followed by LF, and network mode ends it with ';' instead. Format mode with id A
			// gives Port A = 5000 followed by LF.
			if(net)
				ss = Named_Field_Separator;
			else
				ss = Named_Field_Terminator;

			string s = "";
			s += F_Prefix();
			s += nf.Name;

			if(nf.Id_Present)
			{
				s += F_SP();
				s += Process_Field_In(nf.Id);
			}
			// A list takes precedence over a plain field. With neither, only the name, any id and
			// the end character are written.
			if(nf.List_Present)
			{
				s += F_EQ();
				s += Process_List_In(nf.List,m);

				s += ss.ToString();
				return s;
			}

			if(nf.Field_Present)
			{
				s += F_EQ();
				s += Process_Field_In(nf.Field);
				s += ss.ToString();
				return s;
			}

			s += ss.ToString();
			return s;

		}

		/// <summary>
		/// In format mode at depth 0, a list field L is written as: L =, CRLF, four spaces and the
		/// opening brace, CRLF, children indented eight spaces, four spaces and the closing brace,
		/// CRLF, then the end character. In other modes F_NL and F_Prefix are empty, so only the
		/// braces surround the children.
		/// </summary>
		private string Process_List_In(ArrayList l, string m)	// Handle the sub-list
		{
			fmt_depth++;	// Increase prefix

			string s = "";
			s += F_NL() + F_Prefix() + named_Field_Block_Delimiter_Opening.ToString() + F_NL();

			fmt_depth++;	// Increase prefix

			s += Create_Field_String(l,m);

			fmt_depth--;	// Reset after recursive call

			s += F_Prefix() + named_Field_Block_Delimiter_Closing.ToString() + F_NL();
			fmt_depth--;	// Reset after recursive call

			return s;
		}

		/// <summary>
		/// Every double quote is doubled whether or not the value is quoted. When TestForMakeQuoted
		/// says so, the value is also wrapped in quotes, so a"b becomes "a""b".
		/// </summary>
		private string Process_Field_In(string f)
		{
			string s = "";
			bool q = TestForMakeQuoted(f);
			if(q)s+= "\"";
			while(f.Length > 0)
			{
				string ss = GetNextChar(ref f);	// Get field string passed parameter.
				if(ss == "\"")
					s += "\"\"";
				else
					s += ss;
			}
			if(q)s+="\"";

			return s;
		}



		/// <summary>
		/// An empty value is quoted so it still shows as a pair of quotes. So is any value
		/// containing a character that Char_ID does not count as a field character.
		/// </summary>
		private bool TestForMakeQuoted(string s)
		{
			if(s.Length == 0)return true;
			foreach(char ch in s)
			{
				Char_ID cid = new Char_ID(ch);
				if(!cid.Field_Character)
					return true;
			}
			return false;
		}

		private string F_SP()
		{
			return " ";
		}

		private string F_EQ()
		{
			string s = "";

			if(fmt)
				s= " = ";
			else
				s= "=";

			return s;
		}

		private string F_NL()
		{
			string s = "";

			if(fmt)
				s = nl_out;
			return s;
		}

		private string F_Prefix()
		{
			string s = "";
			if(fmt)
			{
				for(int i=0; i<fmt_depth; i++)
				{
					s+=fmt_prefix;
				}
			}
			return s;
		}
		private void Set_Field_String_Mode(string m)
		{
			switch(m)
			{
				case "normal":
					net = false;
					fmt = false;
					break;

				case "format":
					net = false;
					fmt = true;
					break;

				case "network":
					net = true;
					fmt = false;
					break;
				default:
					net = false;
					fmt = false;
					break;
				
			}
			
		}

		public string FS
		{
			set
			{
				fs = value;
			}
			get
			{
				return fs;
			}
		}

		// Convert Field_String to  Named_Field ArrayList
		public ArrayList Process_Field_String(string s)
		{
			// Loops until FS is empty. Results without a name, from separators or bad names, are
			// skipped, so the list holds only named fields.
			FS = s;

			ArrayList al = new ArrayList();
			while(FS.Length > 0)
			{
				Named_Field nf = Get_Next_Named_Field();
				if(nf.Name != "")al.Add(nf);
			}
			return al;
		}

		/// <summary>
		/// Reads one field from the front of FS and leaves FS after that field's end character. A
		/// leading separator is consumed on its own and gives a nameless field.
		/// </summary>
		public Named_Field Get_Next_Named_Field()
		{
			Named_Field nf = new Named_Field();

			//////////////////////////
			// Remove whitespace
			//////////////////////////
			Remove_Format_Chars_And_NL();

			//////////////////////////
			// Test for field separator
			//////////////////////////
			Char_ID cid = TestNext();
			if(cid.Field_Separator)
			{
				SkipNext();
				return nf;
			}

			//////////////////////////
			// If empty return  nf
			//////////////////////////
			if(FS.Length == 0)
			{
				return nf;
			}

			//////////////////////////
			// Get Field Name
			//////////////////////////

			string sname = Get_Field_Name();
			if(sname.Length == 0)
				return nf;

			nf.Name = sname;

			///////////////////////
			// Remove whitespace
			//////////////////////
			Remove_Format_Chars();

			//////////////////////
			// Test for ID
			/////////////////////
			cid = TestNext();
			// An id is a bare run starting with a letter or digit, or a quoted string, placed
			// between the name and '='.
			if(cid.Letter_Or_Digit || cid.Quote)
			{
				// Get ID
				string id = Get_Id();
				nf.Id = id;
				nf.Id_Present = true;

				Remove_Format_Chars();
				cid = TestNext();
			}

			//////////////////////
			// Test for "=" sign
			/////////////////////
			if(cid.Equal_Sign)
			{
				SkipNext();	// Pull "="

				nf = Process_Field_Out(nf);
				Remove_Field_Delimiter();
				return nf;
			}

			// A name followed by a delimiter ends the field here; for example, Flag; gives a
			// name-only field.
			if(cid.Field_Separator || cid.Field_Terminator)
			{
				SkipNext();	// Pull delimiter
				nf.Name = sname;
				nf.Field = "";
				nf.Field_Present = false;
				nf.List_Present = false;
				return nf;
			}

			// Anything else skips to the next separator or terminator and marks only this field as
			// in error.
			Remove_Field_Delimiter();
			nf.Error_Detected = true;
			return nf;
		}

		/// <summary>
		/// Names start with a letter and continue with letters, digits and underscores. A bad first
		/// character discards text through the next delimiter, sets Error_Detected and returns an
		/// empty name.
		/// </summary>
		private string Get_Field_Name()
		{
			string fn = "";

			if(TestNext().Letter)
				fn += GetNextChar();
			else
			{
				Remove_Field_Delimiter();
				Error_Detected = true;
				return "";
			}

			while(FS.Length > 0)
			{
				if(TestNext().Letter_Digit_Underscore)
				{
					fn += GetNextChar();
				}
				else
				{
					return fn;
				}
			}	
			return fn;
		}

		private string Get_Id()
		{
			Char_ID cid = TestNext();
			if(cid.Letter_Or_Digit)
			{
				return Get_Value();
			}
			else if (cid.Quote)
			{
				return Get_Quoted_Value();
			}
			else
			{
				Remove_Field_Delimiter();
				Error_Detected = true;
				return "";
			}
		}
		
		/// <summary>
		/// Reads what follows '=': a bare value, a quoted value or a brace list. A list with no
		/// named children sets neither flag. If the text ends before the closing brace, the fields
		/// read so far are not attached.
		/// </summary>
		private Named_Field Process_Field_Out(Named_Field nf)
		{
			Remove_Format_Chars_And_NL();

			if(FS.Length == 0)
				return nf;

			Char_ID cid = TestNext();
			if(cid.Field_Character)
			{
				nf.Field = Get_Value();
				nf.Field_Present = true;
				nf.List_Present = false;
				return nf;
			}
			else if (cid.Quote)
			{
				nf.Field = Get_Quoted_Value();
				nf.Field_Present = true;
				nf.List_Present = false;
				return nf;
			}
			else if (cid.Block_Delimiter_Opening)
			{
				SkipNext();	// Pull "{"
				ArrayList al = new ArrayList();

				while(FS.Length > 0)
				{
					// An empty list's "}" is not read as a field name.
					Remove_Format_Chars_And_NL();
					if(!TestNext().Block_Delimiter_Closing)
					{
						Named_Field nf_rec = Get_Next_Named_Field();// Get fields from list

						if(nf_rec.Name.Length > 0)
							al.Add(nf_rec);
					}

					Remove_Format_Chars_And_NL();
					cid = TestNext();
					if(cid.Block_Delimiter_Closing)
					{
						SkipNext();	// Pull "}"
						if(al.Count > 0)
						{
							nf.List = al;
							nf.Field_Present = false;
							nf.List_Present = true;
						}
						else
						{
							nf.Field_Present = false;
							nf.List_Present = false;
						}
						return nf;
					}
				}
				
			}
			return nf;
		}

		private string Get_Value()
		{
			string s = "";
			while(FS.Length > 0)
			{
				Char_ID cid = TestNext();
				if(cid.Field_Character)
					s += GetNextChar();
				else
					return s;
			}

			return s;
		}

		/// <summary>
		/// A doubled quote inside becomes one, so "a""b" yields a"b. Text that ends before the
		/// closing quote returns what was read. Characters are taken one at a time with
		/// GetNextChar, so a CR LF inside quotes is kept as two characters.
		/// </summary>
		private string Get_Quoted_Value()
		{
			string s = "";
			if(TestNext().Quote)
				SkipNext();
			else
			{	// This is an error condition.
				Remove_Field_Delimiter();
				return "";
			}

			while(FS.Length > 0)
			{
				if(TestNext().Quote)
				{
					SkipNext();
					if(TestNext().Quote)
					{
						SkipNext();
						s += "\"";
					}	
					else
					{
						return s;
					}
				}
				else
				{	
					s += GetNextChar();
				}
			}
			return s;
		}

		/// <summary>
		/// Discards every character up to and including the next separator or terminator, or up to
		/// the end of FS.
		/// </summary>
		private void Remove_Field_Delimiter()
		{
			Remove_Format_Chars();
			while(FS.Length > 0)
			{
				Char_ID cid = TestNext();
				if(cid.Field_Separator || cid.Field_Terminator)
				{
					SkipNext();
					return;
				}
				else
					SkipNext();
			}
		}

		private void Remove_Format_Chars()
		{
			while(FS.Length > 0)
			{
				if(TestNext().Space_Or_Horizontal_Tab)
				{
					SkipNext();
				}			
				else
				{
					return;
				}
			}

		}

		private void Remove_Format_Chars_And_NL()
		{
			while(FS.Length > 0)
			{
				Char_ID cid = TestNext();
				if(cid.Space_Or_Horizontal_Tab || cid.Newline)
				{
					SkipNext();
				}			
				else
				{
					return;
				}
			}

		}

		/// <summary>
		/// A CR is reported as LF with Newline set, so with the default terminator a CR counts as a
		/// field end. If an LF follows, bump becomes 2 and SkipNext removes the pair. The bump++
		/// must come after both GetTestChar calls, since each call resets bump to 1.
		/// </summary>
		private Char_ID TestNext()
		{
			Char_ID cid = new Char_ID();
			cid.Char_Code = GetTestChar(0);

			if(cid.Char_Code.Equals('\r'))
			{
				cid.Char_Code = '\n';
				cid.Newline = true;

				// Check for \r\n if found treat as single newline
				// If just \r treat as newline
				if(GetTestChar(1).Equals('\n')) 
					bump++;
			}

			if(cid.Char_Code.Equals(Named_Field_Separator))
				cid.Field_Separator = true;
			
			if(cid.Char_Code.Equals(Named_Field_Terminator))
				cid.Field_Terminator = true;

			return cid;
		}


		/// <summary>
		/// Past the end it returns the EOT sentinel instead of throwing, so callers can test the
		/// next character without checking the length.
		/// </summary>
		private char GetTestChar(int i)
		{
			bump = 1;
			if(FS.Length > i)
			{
				return 	FS.Substring(i,1).ToCharArray()[0];
			}
			else
				return (char)EOT;
		}

		/// <summary>
		/// Must follow a TestNext at the same position, since bump comes from that call.
		/// </summary>
		private void SkipNext()
		{
			if(FS.Length > bump)
				FS = FS.Substring(bump);
			else
				FS = "";
		}

		/// <summary>
		/// Always removes exactly one character, ignoring bump.
		/// </summary>
		private string GetNextChar()
		{
			if(FS.Length == 0) return "";
			string sNextChar = FS.Substring(0,1);
			FS = FS.Substring(1);
			return sNextChar;
		}
		/// <summary>
		/// Works on the caller's string instead of FS, so writing never disturbs a parse in
		/// progress.
		/// </summary>
		private string GetNextChar(ref string s)
		{
			if(s.Length == 0) return "";
			string sNextChar = s.Substring(0,1);
			s = s.Substring(1);
			return sNextChar;
		}

		// Normal control characters
		private char	EOT	=	'\x0004';	// ASCII EOT 

		public char Named_Field_Row_Terminator
		{
			set
			{
				named_Field_Row_Terminator = value;
			}
		}

		/// <summary>
		/// Write-only; the writer puts these braces around lists in Process_List_In.
		/// </summary>
		public char Named_Field_Block_Delimiter_Opening
		{
			set
			{
					named_Field_Block_Delimiter_Opening = value;
			}
		}

		public char Named_Field_Block_Delimiter_Closing
		{
			set
			{
					named_Field_Block_Delimiter_Closing = value;
			}
		}

	}
}

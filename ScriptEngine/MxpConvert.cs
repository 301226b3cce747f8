/*
 * Rewrites markup text two ways: ToHtml turns its tags into HTML, and ToAnsi turns them into
 * escape sequences. Each method runs a fixed chain of Regex.Replace calls over the growing result.
 * Simple tags are swapped by replacement strings, while FONT and COLOR tags go to a match
 * evaluator that builds the output from named groups. Any exception in the chain makes the method
 * return the exception's message instead of the text.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.Core.Services;
using System.Text.RegularExpressions;

namespace ScriptEngine
{
///<summary>
/// ScriptEngine package 
/// MxpConvert static methods
///</summary>
public class MxpConvert 
{
	private MxpConvert() {}

	/// <summary>
	/// Rebuilds a FONT match from the face, size and color groups, so &lt;FONT COLOR=red SIZE=3&gt;
	/// gives &lt;font size="3" color="red" &gt;; when none of these matched it returns an empty
	/// string and the tag is dropped.
	/// </summary>
	private static string ProcessHtmlFont(Match match)
	{
		string faceNode="";
		string sizeNode="";
		string colorNode="";
		string backNode="";
		if(match.Groups["face"].Success)
			faceNode=match.Groups["face"].Value;
		if(match.Groups["size"].Success)
			sizeNode=match.Groups["size"].Value;
		if(match.Groups["color"].Success)
			colorNode=match.Groups["color"].Value;
		if(match.Groups["back"].Success)
			backNode=match.Groups["back"].Value;

		string tag="";
		if(faceNode!="" || sizeNode!="" || colorNode!="") 
		{
			tag+="<font ";
			if(faceNode!="")
				tag+="face=\""+ faceNode +"\" ";
			if(sizeNode!="")
				tag+="size=\""+ sizeNode +"\" ";
			if(colorNode!="")
				tag+="color=\""+ colorNode +"\" ";
			tag+=">";  
		}

		return tag;
	}

	/// <summary>
	/// Only the foreground group is used: &lt;C red&gt; becomes &lt;font color="red"&gt;, and a tag
	/// with no foreground is replaced by nothing.
	/// </summary>
	private static string ProcessHtmlColor(Match match)
	{
		string fore="";
		string back="";
		if(match.Groups["fore"].Success)
			fore=match.Groups["fore"].Value;
		if(match.Groups["back"].Success)
			back=match.Groups["back"].Value;

		string tag="";
		if(fore!="") 
			tag+="<font color=\"" + fore + "\">";

		return tag;
	}

	public static string ToHtml(string text)
	{
		string pattern;
		string result = text; 
		try 
		{
			// BOLD|STRONG
			pattern="<\\s*((?<slash>\\/?)\\s*?(BOLD|STRONG))\\s*>";
			// The optional slash is carried into the replacement, so <strong> becomes <B> and </
			// STRONG> becomes </B>.
			result=Regex.Replace(result, pattern,"<${slash}B>", RegexOptions.IgnoreCase);

			// ITALIC|EM
			pattern="<\\s*((?<slash>\\/?)\\s*?(ITALIC|EM))\\s*>";
			result=Regex.Replace(result, pattern,"<${slash}I>", RegexOptions.IgnoreCase);

			// UNDERLINE
			pattern="<\\s*((?<slash>\\/?)\\s*?UNDERLINE)\\s*>";
			result=Regex.Replace(result, pattern,"<${slash}U>", RegexOptions.IgnoreCase);

			// STRIKEOUT
			pattern="<\\s*((?<slash>\\/?)\\s*?STRIKEOUT)\\s*>";
			result=Regex.Replace(result, pattern,"<${slash}S>", RegexOptions.IgnoreCase);

			// FONT
			pattern="<\\s*(F|FONT)(\\s+(FACE=)?(\\\"|\\')?(?'face'[\\w\\s]+)(\\\"|\\')?)?((\\s+SIZE=(\\\"|\\')?(?'size'[\\w\\s]+)(\\\"|\\')?)|(\\s+COLOR=(\\\"|\\')?(?'color'[\\w\\s]+)(\\\"|\\')?)|(\\s+BACK=(\\\"|\\')?(?'back'[\\w\\s]+)(\\\"|\\')?))+\\s*\\>";
			// The trailing group must match at least once, so a FONT tag is only rewritten when it
			// has a SIZE, COLOR or BACK attribute; its closing tag is converted on its own next.
			result=Regex.Replace(result, pattern, new MatchEvaluator(ProcessHtmlFont), RegexOptions.IgnoreCase);		
			pattern="<\\s*\\/\\s*(F|FONT)\\s*>";
			result=Regex.Replace(result, pattern,"</font>", RegexOptions.IgnoreCase);

			// HIGH
			pattern="<\\s*((?<slash>\\/?)\\s*?(H|HIGH))\\s*>";
			result=Regex.Replace(result, pattern,"<${slash}B>", RegexOptions.IgnoreCase);

			// Color
			pattern="<\\s*(C|COLOR)(\\s+(FORE=)?(\\\"|\\')?(?'fore'[\\w\\s]+)(\\\"|\\')?)?(\\s+BACK=(\\\"|\\')?(?'back'[\\w\\s]+)(\\\"|\\')?)?\\s*\\>";
			result=Regex.Replace(result, pattern, new MatchEvaluator(ProcessHtmlColor), RegexOptions.IgnoreCase);		
			pattern="<\\s*\\/\\s*(C|COLOR)\\s*>";
			result=Regex.Replace(result, pattern,"</font>", RegexOptions.IgnoreCase);

			// SEND
			pattern="<\\s*SEND(\\s+(HREF=)?(\\\"|\\')?(?'href'[^>]+?)(\\\"|\\')?)\\s*>(?'prompt'((?!<\\s*\\/?SEND\\s*>).)+)<\\s*\\/\\s*SEND\\s*>";
			// The prompt cannot span lines or hold another SEND tag, since the dot stops at a
			// newline and the lookahead rejects them; <SEND "look">Look</SEND> gives <u
			// SENDREF="look">Look</u>.
			result=Regex.Replace(result, pattern, "<u SENDREF=\"${href}\">${prompt}</u>", RegexOptions.IgnoreCase);		
			
			// SEND
			pattern="<\\s*SEND\\s*>(?'prompt'((?!<\\s*\\/?SEND\\s*>).)+)<\\s*\\/\\s*SEND\\s*>";
			// A SEND without an attribute uses its own text as the reference, so
			// <SEND>north</SEND> gives <u SENDREF="north">north</u>.
			result=Regex.Replace(result, pattern, "<u SENDREF=\"${prompt}\">${prompt}</u>", RegexOptions.IgnoreCase);		

		}
		catch (Exception e)
		{
			// invalid pattern - return the error message.
			result = e.Message;
		}

		return result;		
	}	
	
	/// <summary>
	/// Joins the colors into a code such as "red, b blue", or "b blue" when only a background is
	/// given, and has the current instance's HighList convert it; with no colors it returns an
	/// empty string without looking up any service.
	/// </summary>
	private static string ProcessAnsiColor(Match match)
	{
		string fore="";
		string back="";
		if(match.Groups["fore"].Success)
			fore=match.Groups["fore"].Value;
		if(match.Groups["back"].Success)
			back=match.Groups["back"].Value;

		string tag="";
		if(fore!="") 
			tag+=fore;
		if(back!="") {
			if(tag!="") tag+=", ";
			tag+="b " + back;
		}
			
		if(tag=="")
			return "";

		IInstance instance=(IInstance)ServiceManager.Services.GetService(typeof(IInstance));
		HighList highList=(HighList)ServiceManager.Services.GetService(typeof(HighList),instance.CurrentInstance());  
		return highList.ConvertHighlightCode(tag);
	}

	public static string ToAnsi(string text)
	{
		string pattern;
		string result = text; 

		try 
		{
			// BOLD|STRONG
			pattern="<\\s*(B|BOLD|STRONG)\\s*>";
			// Every opening style tag emits ESC[98m before its own sequence, and the shared
			// closing pattern below emits ESC[0m, the ANSI reset, for any of them.
			result=Regex.Replace(result, pattern,(char)0x1B + "[98m"+ (char)0x1B + "[1m", RegexOptions.IgnoreCase);

			// ITALIC|EM
			pattern="<\\s*(I|ITALIC|EM)\\s*>";
			result=Regex.Replace(result, pattern,(char)0x1B + "[98m" + (char)0x1B + "[2m", RegexOptions.IgnoreCase);

			// UNDERLINE
			pattern="<\\s*(U|UNDERLINE)\\s*>";
			result=Regex.Replace(result, pattern,(char)0x1B + "[98m" + (char)0x1B + "[4m", RegexOptions.IgnoreCase);

			// STRIKEOUT
			pattern="<\\s*(S|STRIKEOUT)\\s*>";
			result=Regex.Replace(result, pattern,(char)0x1B + "[98m" + (char)0x1B + "[4m", RegexOptions.IgnoreCase);

			// HIGH
			pattern="<\\s*(H|HIGH)\\s*>";
			result=Regex.Replace(result, pattern,(char)0x1B + "[98m" + (char)0x1B + "[1m", RegexOptions.IgnoreCase);

			// Close tags
			pattern="<\\s*/(B|BOLD|STRONG|I|ITALIC|EM|U|UNDERLINE|S|STRIKEOUT|H|HIGH)\\s*>";
			result=Regex.Replace(result, pattern,(char)0x1B + "[0m", RegexOptions.IgnoreCase);

			// FONT
			pattern="<\\s*(F|FONT)(\\s+(FACE=)?(\\\"|\\')?(?'face'[\\w\\s]+)(\\\"|\\')?)?((\\s+SIZE=(\\\"|\\')?(?'size'[\\w\\s]+)(\\\"|\\')?)|(\\s+COLOR=(\\\"|\\')?(?'fore'[\\w\\s]+)(\\\"|\\')?)|(\\s+BACK=(\\\"|\\')?(?'back'[\\w\\s]+)(\\\"|\\')?))+\\s*\\>";
			// Here COLOR is captured as fore, so one evaluator serves both FONT and COLOR tags;
			// face and size are matched but ignored.
			result=Regex.Replace(result, pattern, new MatchEvaluator(ProcessAnsiColor), RegexOptions.IgnoreCase);		

			// Color
			pattern="<\\s*(C|COLOR)(\\s+(FORE=)?(\\\"|\\')?(?'fore'[\\w\\s]+)(\\\"|\\')?)?(\\s+BACK=(\\\"|\\')?(?'back'[\\w\\s]+)(\\\"|\\')?)?\\s*\\>";
			result=Regex.Replace(result, pattern, new MatchEvaluator(ProcessAnsiColor), RegexOptions.IgnoreCase);		
		
			pattern="<\\s*/(F|FONT|C|COLOR)\\s*>";
			// FONT and COLOR closings share one sequence, distinct from the reset used for style
			// tags.
			result=Regex.Replace(result, pattern,(char)0x1B + "[99m", RegexOptions.IgnoreCase);		
		}
		catch (Exception e)
		{
			// invalid pattern - return the error message.
			result = e.Message;
		}

		return result;		
	}


}

}

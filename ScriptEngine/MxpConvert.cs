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

	private static string ProcessHtmlFont(Match m)
	{
		string faceNode="";
		string sizeNode="";
		string colorNode="";
		string backNode="";
		if(m.Groups["face"].Success)
			faceNode=m.Groups["face"].Value;
		if(m.Groups["size"].Success)
			sizeNode=m.Groups["size"].Value;
		if(m.Groups["color"].Success)
			colorNode=m.Groups["color"].Value;
		if(m.Groups["back"].Success)
			backNode=m.Groups["back"].Value;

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

	private static string ProcessHtmlColor(Match m)
	{
		string fore="";
		string back="";
		if(m.Groups["fore"].Success)
			fore=m.Groups["fore"].Value;
		if(m.Groups["back"].Success)
			back=m.Groups["back"].Value;

		string tag="";
		if(fore!="") 
			tag+="<font color=\"" + fore + "\">";

		return tag;
	}

	public static string ToHtml(string instr)
	{
		string pattern;
		string outstr = instr; 
		try 
		{
			// BOLD|STRONG
			pattern="<\\s*((?<slash>\\/?)\\s*?(BOLD|STRONG))\\s*>";
			outstr=Regex.Replace(outstr, pattern,"<${slash}B>", RegexOptions.IgnoreCase);

			// ITALIC|EM
			pattern="<\\s*((?<slash>\\/?)\\s*?(ITALIC|EM))\\s*>";
			outstr=Regex.Replace(outstr, pattern,"<${slash}I>", RegexOptions.IgnoreCase);

			// UNDERLINE
			pattern="<\\s*((?<slash>\\/?)\\s*?UNDERLINE)\\s*>";
			outstr=Regex.Replace(outstr, pattern,"<${slash}U>", RegexOptions.IgnoreCase);

			// STRIKEOUT
			pattern="<\\s*((?<slash>\\/?)\\s*?STRIKEOUT)\\s*>";
			outstr=Regex.Replace(outstr, pattern,"<${slash}S>", RegexOptions.IgnoreCase);

			// FONT
			pattern="<\\s*(F|FONT)(\\s+(FACE=)?(\\\"|\\')?(?'face'[\\w\\s]+)(\\\"|\\')?)?((\\s+SIZE=(\\\"|\\')?(?'size'[\\w\\s]+)(\\\"|\\')?)|(\\s+COLOR=(\\\"|\\')?(?'color'[\\w\\s]+)(\\\"|\\')?)|(\\s+BACK=(\\\"|\\')?(?'back'[\\w\\s]+)(\\\"|\\')?))+\\s*\\>";
			outstr=Regex.Replace(outstr, pattern, new MatchEvaluator(ProcessHtmlFont), RegexOptions.IgnoreCase);		
			pattern="<\\s*\\/\\s*(F|FONT)\\s*>";
			outstr=Regex.Replace(outstr, pattern,"</font>", RegexOptions.IgnoreCase);

			// HIGH
			pattern="<\\s*((?<slash>\\/?)\\s*?(H|HIGH))\\s*>";
			outstr=Regex.Replace(outstr, pattern,"<${slash}B>", RegexOptions.IgnoreCase);

			// Color
			pattern="<\\s*(C|COLOR)(\\s+(FORE=)?(\\\"|\\')?(?'fore'[\\w\\s]+)(\\\"|\\')?)?(\\s+BACK=(\\\"|\\')?(?'back'[\\w\\s]+)(\\\"|\\')?)?\\s*\\>";
			outstr=Regex.Replace(outstr, pattern, new MatchEvaluator(ProcessHtmlColor), RegexOptions.IgnoreCase);		
			pattern="<\\s*\\/\\s*(C|COLOR)\\s*>";
			outstr=Regex.Replace(outstr, pattern,"</font>", RegexOptions.IgnoreCase);

			// SEND
			pattern="<\\s*SEND(\\s+(HREF=)?(\\\"|\\')?(?'href'[^>]+?)(\\\"|\\')?)\\s*>(?'prompt'((?!<\\s*\\/?SEND\\s*>).)+)<\\s*\\/\\s*SEND\\s*>";
			outstr=Regex.Replace(outstr, pattern, "<u SENDREF=\"${href}\">${prompt}</u>", RegexOptions.IgnoreCase);		
			
			// SEND
			pattern="<\\s*SEND\\s*>(?'prompt'((?!<\\s*\\/?SEND\\s*>).)+)<\\s*\\/\\s*SEND\\s*>";
			outstr=Regex.Replace(outstr, pattern, "<u SENDREF=\"${prompt}\">${prompt}</u>", RegexOptions.IgnoreCase);		

		}
		catch (Exception e)
		{
			// invalid pattern - return the error message.
			outstr = e.Message;
		}

		return outstr;		
	}	
	
	private static string ProcessAnsiColor(Match m)
	{
		string fore="";
		string back="";
		if(m.Groups["fore"].Success)
			fore=m.Groups["fore"].Value;
		if(m.Groups["back"].Success)
			back=m.Groups["back"].Value;

		string tag="";
		if(fore!="") 
			tag+=fore;
		if(back!="") {
			if(tag!="") tag+=", ";
			tag+="b " + back;
		}
			
		if(tag=="")
			return "";

		IInstance instanceSvc=(IInstance)ServiceManager.Services.GetService(typeof(IInstance));
		HighList highlightSvc=(HighList)ServiceManager.Services.GetService(typeof(HighList),instanceSvc.CurrentInstance());  
		return highlightSvc.ConvertHighlightCode(tag);
	}

	public static string ToAnsi(string instr)
	{
		string pattern;
		string outstr = instr; 

		try 
		{
			// BOLD|STRONG
			pattern="<\\s*(B|BOLD|STRONG)\\s*>";
			outstr=Regex.Replace(outstr, pattern,(char)0x1B + "[98m"+ (char)0x1B + "[1m", RegexOptions.IgnoreCase);

			// ITALIC|EM
			pattern="<\\s*(I|ITALIC|EM)\\s*>";
			outstr=Regex.Replace(outstr, pattern,(char)0x1B + "[98m" + (char)0x1B + "[2m", RegexOptions.IgnoreCase);

			// UNDERLINE
			pattern="<\\s*(U|UNDERLINE)\\s*>";
			outstr=Regex.Replace(outstr, pattern,(char)0x1B + "[98m" + (char)0x1B + "[4m", RegexOptions.IgnoreCase);

			// STRIKEOUT
			pattern="<\\s*(S|STRIKEOUT)\\s*>";
			outstr=Regex.Replace(outstr, pattern,(char)0x1B + "[98m" + (char)0x1B + "[4m", RegexOptions.IgnoreCase);

			// HIGH
			pattern="<\\s*(H|HIGH)\\s*>";
			outstr=Regex.Replace(outstr, pattern,(char)0x1B + "[98m" + (char)0x1B + "[1m", RegexOptions.IgnoreCase);

			// Close tags
			pattern="<\\s*/(B|BOLD|STRONG|I|ITALIC|EM|U|UNDERLINE|S|STRIKEOUT|H|HIGH)\\s*>";
			outstr=Regex.Replace(outstr, pattern,(char)0x1B + "[0m", RegexOptions.IgnoreCase);

			// FONT
			pattern="<\\s*(F|FONT)(\\s+(FACE=)?(\\\"|\\')?(?'face'[\\w\\s]+)(\\\"|\\')?)?((\\s+SIZE=(\\\"|\\')?(?'size'[\\w\\s]+)(\\\"|\\')?)|(\\s+COLOR=(\\\"|\\')?(?'fore'[\\w\\s]+)(\\\"|\\')?)|(\\s+BACK=(\\\"|\\')?(?'back'[\\w\\s]+)(\\\"|\\')?))+\\s*\\>";
			outstr=Regex.Replace(outstr, pattern, new MatchEvaluator(ProcessAnsiColor), RegexOptions.IgnoreCase);		

			// Color
			pattern="<\\s*(C|COLOR)(\\s+(FORE=)?(\\\"|\\')?(?'fore'[\\w\\s]+)(\\\"|\\')?)?(\\s+BACK=(\\\"|\\')?(?'back'[\\w\\s]+)(\\\"|\\')?)?\\s*\\>";
			outstr=Regex.Replace(outstr, pattern, new MatchEvaluator(ProcessAnsiColor), RegexOptions.IgnoreCase);		
		
			pattern="<\\s*/(F|FONT|C|COLOR)\\s*>";
			outstr=Regex.Replace(outstr, pattern,(char)0x1B + "[99m", RegexOptions.IgnoreCase);		
		}
		catch (Exception e)
		{
			// invalid pattern - return the error message.
			outstr = e.Message;
		}

		return outstr;		
	}


}

}

/*
 * Declares a converter type that adds no members of its own and takes all its behaviour from a
 * generic base closed over string.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Xml.XPath;
using Microsoft.Win32;
using Prism.Commands;
using UpdateUtilization;

namespace UpdateUtilization
{
	/// <summary>
	/// With an empty body, every conversion, property and constructor comes from BooleanConverter
	/// with string as the type argument.
	/// </summary>
	public class BooleanNotConverter : BooleanConverter<string>
	{
	}
}

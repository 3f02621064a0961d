/*
 * Collects recipients, file attachments and inline images on one lazily created Email, then sends
 * it through SimpleMapi on a task. AddInlineImage reads an image file, gives it a new GUID content
 * ID kept in _imageAttachments, puts an img tag for that ID into the message text and adds a
 * base64 MIME part carrying the same ID. Add calls must come before a send for their changes to be
 * included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Win32Mapi;

namespace PelleVio;

public class MAPI
{
	private Email _toSend;

	private static readonly string ImageAttachmentFormat;

	private static readonly string InLineImage;

	private static readonly string EndPartFormat;

	/// <summary>
	/// Maps each inline image's content ID to its file name; RemoveLastInlineImage and
	/// ReplaceImagePlaceholders build their tags from its keys.
	/// </summary>
	private Dictionary<string, string> _imageAttachments = new Dictionary<string, string>();

	private static readonly string ImageSourceCloser;

	private static readonly string ImageDestinationCloser;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddRecipientTo(string email)
	{
		ToSend.To.Add(email);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddRecipientCC(string email)
	{
		ToSend.Cc.Add(email);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddRecipientBCC(string email)
	{
		ToSend.Bcc.Add(email);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddAttachment(string strAttachmentFileName)
	{
		ToSend.Files.Add(strAttachmentFileName);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public async Task<int> SendMailPopup(string strSubject, string strBody, bool ignoreErrors = false)
	{
		// Runs on a task created with PreferFairness and returns whatever Send yields. Subject and
		// text are written into the shared ToSend, so they stay there for any later send.
		int result = await Task.Factory.StartNew(delegate
		{
			Email emailObject = ToSend;
			emailObject.Message.Subject = strSubject;
			// The body goes before the inline image tags AddInlineImage has put in the text.
			emailObject.Message.Text = strBody + emailObject.Message.Text;
			return new SimpleMapi().SetLogonPopup().SetRecipient(emailObject).Send(emailObject);
		}, TaskCreationOptions.PreferFairness);
		return result;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public async Task<int> SendMailDirect(string strSubject, string strBody, bool ignoreErrors = false)
	{
		return await Task.Factory.StartNew(delegate
		{
			Email emailObject2 = ToSend;
			emailObject2.Message.Subject = strSubject;
			emailObject2.Message.Text = strBody + emailObject2.Message.Text;
			return new SimpleMapi().SetLogonDirect().SetRecipient(emailObject2).Send(emailObject2);
		}, TaskCreationOptions.PreferFairness);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool AddInlineImage(string sourceFile)
	{
		if (ToSend == null)
		{
			return false;
		}
		FileInfo fileInfo = new FileInfo(sourceFile);
		// The GUID links the img tag's cid: reference to the Content-ID header of the MIME part
		// added below.
		string contentId = Guid.NewGuid().ToString();
		byte[] imageBytes = new byte[fileInfo.Length];
		using (FileStream fileStream = fileInfo.OpenRead())
		{
			fileStream.Read(imageBytes, 0, (int)fileInfo.Length);
		}
		_imageAttachments[contentId] = fileInfo.Name;
		Email toSend = ToSend;
		string body = toSend.Message.Text;
		int sourceCloserIndex = body.IndexOf("</imageSource>");
		int destinationCloserIndex = body.IndexOf("</imageDestination>");
		RemoveLastInlineImage(ref body);
		// When both closing tags are found and the length difference is positive, the text between
		// the end of </imageSource> and the start of </imageDestination> becomes the img tag.
		// Otherwise the tag and a line break are appended.
		body = ((sourceCloserIndex < 0 || destinationCloserIndex < 0 || GetLengthDifference("</imageSource>", "</imageDestination>") <= 0) ? (body + "<img src=\"cid:" + contentId + "\" ><br>\r\n") : (body.Substring(0, sourceCloserIndex + "</imageSource>".Length) + "<img src=\"cid:" + contentId + "\" >" + body.Substring(destinationCloserIndex, body.Length - destinationCloserIndex)));
		toSend.Message.Text = body;
		string base64Image = Convert.ToBase64String(imageBytes);
		// Same layout as ImageAttachmentFormat, with "--" in the boundary slot and the file name
		// as both name and filename; the content type is image/jpeg for every file.
		string attachment = string.Format("{0}\r\nContent-Type: image/jpeg;\r\n name=\"{1}\"\r\nContent-Transfer-Encoding: base64\r\nContent-ID: <{2}>\r\nContent-Disposition: inline;\r\n filename=\"{1}\"\r\n\r\n{3}", "--", fileInfo.Name, contentId, base64Image);
		toSend.Attachments.Add(attachment);
		ReplaceImagePlaceholders();
		return true;
	}

	public Email ToSend
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (_toSend == null)
			{
				// Created on first read, so all add and send calls share one Email until the
				// setter replaces it. After a null is set, the next read creates a new default.
				_toSend = new Email("You", "you@mail.example");
			}
			return _toSend;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			_toSend = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void RemoveLastInlineImage(ref string text)
	{
		// Built in the same form as the tag the append branch of AddInlineImage writes, for the
		// key LastItem returns. Replace removes every occurrence.
		string oldValue = "<img src=\"cid:" + _imageAttachments.Keys.LastItem() + "\" ><br>\r\n";
		text = text.Replace(oldValue, "");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private int GetLengthDifference(string first, string second)
	{
		return first.Length - second.Length;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ReplaceImagePlaceholders()
	{
		if (ToSend.Files.Count <= 0)
		{
			return;
		}
		string placeholder = "<#" + _imageAttachments.Keys.LastItem() + "#>";
		string lastFile = _toSend.Files.LastItem();
		// Takes the text after the last blank line (CRLF CRLF) of the last file entry.
		string lastFileBody = lastFile.Substring(lastFile.LastIndexOf("\r\n\r\n") + 4);
		foreach (string key in _imageAttachments.Keys)
		{
			placeholder = "<#" + key + "#>";
			string newValue = lastFileBody.Substring(lastFileBody.IndexOf("\r\n\r\n") + 4);
			// Swaps each key's "<#key#>" placeholder for the text after the first blank line of
			// lastFileBody. It stores the new string back into its list slot and in lastFile, so
			// the next IndexOf still finds it.
			_toSend.Files[_toSend.Files.IndexOf(lastFile)] = lastFile = lastFile.Replace(placeholder, newValue);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static MAPI()
	{
		ImageAttachmentFormat = "{0}\r\nContent-Type: image/jpeg;\r\n name=\"{1}\"\r\nContent-Transfer-Encoding: base64\r\nContent-ID: <{2}>\r\nContent-Disposition: inline;\r\n filename=\"{1}\"\r\n\r\n{3}";
		InLineImage = "<img src=\"cid:{0}\" ><br>\r\n";
		EndPartFormat = "--------------message-boundary\r\n";
		ImageSourceCloser = "</imageSource>";
		ImageDestinationCloser = "</imageDestination>";
	}
}

/*
 * Enumerates attachment file formats, from Txt through Tif, for email parts.
 */
namespace Belvovan.Utilities.DispatcherClient
{
	public enum EmailPartAttachmentType
	{
		Txt,
		Html,
		Xml,
		Rtf,
		Doc,
		Xls,
		Ppt,
		Xps,
		Pdf,
		Jpg,
		Png,
		Gif,
		Tif
	}
}

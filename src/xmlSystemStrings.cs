/// <summary>
/// One row of the string table (Resources/xmlData/StringAll.xml), looked up by index. Each
/// language has its own column; poserMainManager.GetXmlString falls back to English.
/// </summary>
public class xmlSystemStrings
{
	public int		index;
	public string	str_kr;
	public string	str_en;
	public string	str_jp;
	public string	str_cn_kan;
}

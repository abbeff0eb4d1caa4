/*
 * Keeps a small settings file as an XmlDocument made of a root, section elements under it, and
 * value elements whose text holds each value. The constructor creates the file with just a root if
 * it is absent, then loads it. Get, Set and Remove work only on the document in memory, and
 * nothing reaches disk until Dispose saves it. If the file cannot be parsed it is deleted and no
 * document is kept, so reads return defaults and writes are ignored.
 */
using System;
using System.IO;
using System.Xml;

namespace Tool
{
	public class XMLFile
	{
        private string FileName = "";
		private XmlDocument xmlDoc = null;

		/// <summary>
		/// ファイルをロードする 
		/// ファイルが無い場合、空白ファイルを作成する
		/// </summary>
		/// <param name="xmlfile">ファイル名称</param>
		/// <param name="rootNode">ルートノード</param>
		public XMLFile(string xmlfile ,string rootNode)
		{
			// ファイル名称
            FileName = xmlfile;
            if (!File.Exists(FileName))
            {
                CreateXMLFile(FileName,rootNode);
			}

			xmlDoc = new XmlDocument();
			// With no resolver set, references to external resources in the file are not fetched
			// while loading.
			xmlDoc.XmlResolver = null;
			try
			{
				using (TextReader tr = new StreamReader(FileName))
				{
					xmlDoc.Load(tr);
				}
			}
			catch(XmlException ex )
			{
				ex.ToString();
				// ファイル削除
				xmlDoc = null;
				File.Delete(xmlfile);
			}
		}
		/// <summary>
		/// Saves during finalization if Dispose was never called; Dispose suppresses this finalizer
		/// once it has run.
		/// </summary>
		~XMLFile()
		{
			Dispose();
		}
		/// <summary>
		/// 設定を保存する（終了時）
		/// </summary>
		public void Dispose()
		{
			if (xmlDoc != null)
				xmlDoc.Save(FileName);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Get Attribute
		/// </summary>
		/// <param name="section">セクション</param>
		/// <param name="node">アトリビュート</param>
		/// <param name="defaultString">デフォルト値 </param>
		/// <returns>Attribute</returns>
		public string GetAttribute(string section ,string node,string defaultString)
		{
			if (xmlDoc == null)
			{
				return defaultString;
			}

			if (xmlDoc.DocumentElement == null)
				return defaultString;
			XmlNodeList iNodeList = xmlDoc.DocumentElement.ChildNodes;
				
			for(int i=0; i<iNodeList.Count; i++){
				// Only the first matching section that has children is searched. If the key is
				// missing there, the default is returned even when a later section has it.
				if ((iNodeList[i].Name == section)&& (iNodeList[i].HasChildNodes))
				{
					XmlNodeList tmpNodeList = iNodeList[i].ChildNodes;
					for(i=0; i<tmpNodeList.Count; i++)
					{
						if (tmpNodeList[i].Name == node)
						{
							return tmpNodeList[i].InnerText;
						}
					}
					return defaultString;
				}
			}
			return defaultString;
		}
		public void RemoveAttribute(string section ,string node)
		{
			if (xmlDoc == null)
			{
				return ;
			}
			if (xmlDoc.DocumentElement == null)
				return;
			XmlNodeList iNodeList = xmlDoc.DocumentElement.ChildNodes;
			
			for(int i=0; i<iNodeList.Count; i++){
				if ((iNodeList[i].Name == section)
					&& (iNodeList[i].HasChildNodes))
				{
					XmlNodeList tmpNodeList = iNodeList[i].ChildNodes;
					for(int j=0; j<tmpNodeList.Count; j++)
					{
						if (tmpNodeList[j].Name == node)
						{
							// Only the first matching key in the first matching section is
							// removed.
							iNodeList[i].RemoveChild(tmpNodeList[j]);
							return ;
						}
					}
					return;
				}
			}
		}
		/// <summary>
		/// Set Attribute
		/// </summary>
		/// <param name="section">セクション</param>
		/// <param name="node">アトリビュート</param>
		/// <param name="attribute">Attribute</param>
		public void SetAttribute(string section ,string node,string attribute)
		{
            XmlElement StaTmp = null;
			if (xmlDoc == null)
			{
				return ;
			}

			if (xmlDoc.DocumentElement == null)
				return;
			XmlNodeList iNodeList = xmlDoc.DocumentElement.ChildNodes;
			
			if (iNodeList.Count != 0)
			{
				for(int i=0; i<iNodeList.Count; i++){
					// Unlike GetAttribute, a section here matches even without children. The first
					// key found gets its text replaced; otherwise a new key is appended to that
					// section.
					if (iNodeList[i].Name == section)
					{
						XmlNodeList xTmpList = iNodeList[i].ChildNodes;
						for(int j=0 ; j < xTmpList.Count; j++)
						{
							if ( xTmpList[j].Name == node)
							{
								xTmpList[j].InnerText = attribute ;
								return;
							}
						}
						StaTmp = xmlDoc.CreateElement(node);
						StaTmp.InnerText = attribute;
						iNodeList[i].AppendChild(StaTmp);
						return;
					}
				}
			}
			//ルート直下の子ノードを生成
			XmlElement sTmp = xmlDoc.CreateElement(section);
			XmlElement aTmp = xmlDoc.CreateElement(node);
			aTmp.InnerText = attribute;

			sTmp.AppendChild(aTmp);
			xmlDoc.DocumentElement.AppendChild(sTmp);
		}
		/// <summary>
		/// create empty xml file
		/// </summary>
		/// <param name="FileName">filename</param>
		private void CreateXMLFile(string FileName ,string rootNode)
		{
			// Writes only the empty root element, which the constructor then loads.
			XmlTextWriter tw = new XmlTextWriter(FileName, null);
			tw.WriteStartElement(rootNode);				
			tw.WriteEndElement();
			tw.Flush();
			tw.Close();
		}

	}
}

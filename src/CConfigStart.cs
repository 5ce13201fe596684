/*
 * Loads the launcher settings into static fields in two passes. The first pass reads the given
 * file for wait times in seconds, the client directory and file name, and each design element,
 * which it stores as a CConfigDesign under its key attribute. The second pass opens config.xml
 * inside the client directory and copies the screen and image settings of the design whose key it
 * names into the static fields that CMain reads. Any exception ends reading silently, so the
 * fields keep whatever values were set before it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace obvomex
{
    public static class CConfigStart
    {
        public static int waitStart = 5;
        public static int waitError = 5;
        public static int waitEnd = 5;
        public static string clientDir = null;
        public static string clientFile = null;

        public static int screenWidth = 800;
        public static int screenHeight = 600;
        public static int screenBorder = 1;
        public static string imageStart = null;
        public static string imageEnd = null;
        public static string imageRun = null;
        public static string[] imageError = new string[5];

        public static CConfigDesign design = null;

        /// <summary>
        /// Rebuilt on each call; a later design with the same key replaces an earlier one.
        /// </summary>
        private static Dictionary<string, CConfigDesign> designs = null;

        public static void readConfigData(string _xmlFile)
        {
            XmlReader configReader = null;
            try
            {
                designs = new Dictionary<string, CConfigDesign>();
                configReader = XmlReader.Create(_xmlFile);

                // 루트 엘리먼트로 이동합니다.
                configReader.MoveToContent();

                // 자식 엘리먼트를 반복하여 읽어들입니다.
                // 비어있을 경우 처리하지 않습니다.
                if (!configReader.IsEmptyElement)
                {
                    string keyStr;
                    while (configReader.Read())
                    {
                        // Element 타입일 경우는 서브 엘리먼트 처리가 필요한 경우입니다.
                        if (configReader.NodeType == XmlNodeType.Element)
                        {
                            switch (configReader.Name)
                            {
                                case "wait":
                                    // A missing or non-numeric attribute leaves 0 here, which
                                    // CMain turns into a 1 ms wait.
                                    int.TryParse(configReader.GetAttribute("start"), out waitStart);
                                    int.TryParse(configReader.GetAttribute("error"), out waitError);
                                    int.TryParse(configReader.GetAttribute("end"), out waitEnd);
                                    break;
                                case "client":
                                    clientDir = configReader.GetAttribute("dir");
                                    clientFile = configReader.GetAttribute("file");
                                    break;
                                case "design":
                                    keyStr = configReader.GetAttribute("key");
                                    // onConfig consumes the design's child elements, so this loop
                                    // never sees their screen or image elements.
                                    designs[keyStr] = new CConfigDesign();
                                    designs[keyStr].onConfig(configReader);
                                    break;
                            }
                        }
                    }
                }
                configReader.Close();

                // If no client element set clientDir, Path.Combine throws on null and the catch
                // leaves the design defaults in place.
                configReader = XmlReader.Create(System.IO.Path.Combine(CConfigStart.clientDir, "config.xml"));
                configReader.MoveToContent();
                if (!configReader.IsEmptyElement)
                {
                    string keyStr;
                    //설정을 읽지 못해도 사용자의 마지막 설정을 유지하도록, 실패 시 Return 하지 않음
                    while (configReader.Read())
                    {
                        // Element 타입일 경우는 서브 엘리먼트 처리가 필요한 경우입니다.
                        if (configReader.NodeType == XmlNodeType.Element)
                        {
                            switch (configReader.Name)
                            {
                                case "design":
                                    keyStr = configReader.GetAttribute("key");
                                    // Keys not found in the first pass are ignored; if several
                                    // design elements match, the last one wins.
                                    if (designs.ContainsKey(keyStr))
                                    {
                                        screenWidth = designs[keyStr].screenWidth;
                                        screenHeight = designs[keyStr].screenHeight;
                                        screenBorder = designs[keyStr].screenBorder;
                                        imageStart = designs[keyStr].imageStart;
                                        imageEnd = designs[keyStr].imageEnd;
                                        imageRun = designs[keyStr].imageRun;
                                        // The array is shared with the design object rather than
                                        // copied.
                                        imageError = designs[keyStr].imageError;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Closes whichever reader is current, including after an exception.
                if (configReader != null) configReader.Close();
            }
        }
    }
}

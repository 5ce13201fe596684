/*
 * Holds the screen and image settings of one design and fills them from an XML reader positioned
 * on that design's element. onConfig reads forward through the child elements until it reaches the
 * matching end tag. It takes screen size and border from a screen element, and the start, run, end
 * and five error image paths from an image element; CConfigStart creates one instance per design
 * key and later copies the chosen one into its static fields.
 */
using System;
using System.Xml;

namespace obvomex
{
    public class CConfigDesign
    {
        /// <summary>
        /// These defaults last only until a screen element is read; int.TryParse then writes 0 into
        /// any of the three fields whose attribute is missing or not a number.
        /// </summary>
        public int screenWidth = 800;
        public int screenHeight = 600;
        public int screenBorder = 1;
        public string imageStart = null;
        public string imageEnd = null;
        public string imageRun = null;
        /// <summary>
        /// Slot i holds the error_(i+1) attribute, so a client exit code n is shown with index n-1.
        /// </summary>
        public string[] imageError = new string[5];

        public void onConfig(XmlReader configReader)
        {
            try
            {
                string nodeName = configReader.Name;

                // 자식 엘리먼트를 반복하여 읽어들입니다.
                // 비어있을 경우 처리하지 않습니다.
                if (!configReader.IsEmptyElement)
                {
                    while (configReader.Read())
                    {
                        // Stops on the end tag named like the starting element and leaves the
                        // reader there, so the caller's loop continues with the next sibling.
                        if (configReader.NodeType == XmlNodeType.EndElement && configReader.Name == nodeName)
                        {
                            break;
                        }

                        // Element 타입일 경우는 서브 엘리먼트 처리가 필요한 경우입니다.
                        if (configReader.NodeType == XmlNodeType.Element)
                        {
                            switch (configReader.Name)
                            {
                                case "screen":
                                    int.TryParse(configReader.GetAttribute("width"), out screenWidth);
                                    int.TryParse(configReader.GetAttribute("height"), out screenHeight);
                                    int.TryParse(configReader.GetAttribute("border"), out screenBorder);
                                    break;
                                case "image":
                                    imageStart = configReader.GetAttribute("start");
                                    imageError[0] = configReader.GetAttribute("error_1");
                                    imageError[1] = configReader.GetAttribute("error_2");
                                    imageError[2] = configReader.GetAttribute("error_3");
                                    imageError[3] = configReader.GetAttribute("error_4");
                                    imageError[4] = configReader.GetAttribute("error_5");
                                    imageEnd = configReader.GetAttribute("end");
                                    imageRun = configReader.GetAttribute("run");
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * Holds a formatted chat input as one Serializable object: its RTF text, face list, font, colour
 * and the foreign-object flag. The constructor fills all five properties, which stay settable
 * afterwards.
 */
using System;
using System.Collections.Generic;
using ImClient.util;
using System.Drawing;

namespace ImClient.Chat
{
    [Serializable]
    public class MsgRichTextBox
    {
        public MsgRichTextBox(String rtf, List<CustomKeyValue> msgFace, Font msgFont, Color msgColor, Boolean containsForeignObject)
        {
            Rtf = rtf;
            MsgFace = msgFace;
            MsgFont = msgFont;
            MsgColor = msgColor;
            ContainsForeignObject = containsForeignObject;
        }

        public String Rtf { get; set; }
        public List<CustomKeyValue> MsgFace { get; set; }
        public Font MsgFont { get; set; }
        public Color MsgColor { get; set; }
        public Boolean ContainsForeignObject { get; set; }

    }
}

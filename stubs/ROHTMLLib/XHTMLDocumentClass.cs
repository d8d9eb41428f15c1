// Stand-in for the report document of the outside library ROHTMLLib (a COM server on Windows).
// It answers the caller's access handshake: it hands out a key index and a seed, and takes the
// access code; it does not compute or check the code, and writes nothing before it was given. It keeps the
// language it is given (017_REXCommon's REXExtension sets it).
using System;
using System.Runtime.InteropServices;

namespace ROHTMLLib
{
    [Guid("5B7D3C0E-2F4A-4B8E-9C61-0D2A8F3E7B15")]
    public class XHTMLDocumentClass : IXHTMLDocument
    {
        private static readonly Random random = new Random();
        private string accessCode;

        /// <summary>
        /// The document's language, a language number (1 is English).
        /// </summary>
        public short Language { get; set; }

        public void GetAccessCode(ref int keyIndex, ref string seed)
        {
            keyIndex = random.Next(1, 1000000);
            char[] text = new char[16];
            for (int i = 0; i < text.Length; i++)
                text[i] = (char)random.Next('A', 'Z' + 1);
            seed = new string(text);
        }

        public void SetAccessCode(string code)
        {
            accessCode = code;
        }
    }
}

/*
 * Reads a whole file, splits its bytes into lines at CR or LF, and turns each line into a string
 * by subtracting a rolling key taken from two static short sequences. A single instance decodes
 * every line of the file, so the key position carries on from one line to the next instead of
 * restarting. Runs of CR and LF bytes produce no empty entries.
 */
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace NDEngine.Utils
{
    public class MPSFileEncrypt
    {
        static short[] m_FirstSeq;
        static short[] m_SecondSeq;
        /// <summary>
        /// Position in the first sequence; it advances once per decoded byte and wraps at the
        /// sequence length.
        /// </summary>
        private int m_FirstSeqIndex = 0;
        /// <summary>
        /// Position in the second sequence; it advances only when the first index wraps back to 0.
        /// </summary>
        private int m_SecondSeqIndex = 0;

        static MPSFileEncrypt()
        {
            // Key sequence values are placeholders; supply the real key values.
            m_FirstSeq = new short[20];
            m_FirstSeq[0] = 0;
            m_FirstSeq[1] = 0;
            m_FirstSeq[2] = 0;
            m_FirstSeq[3] = 0;
            m_FirstSeq[4] = 0;
            m_FirstSeq[5] = 0;
            m_FirstSeq[6] = 0;
            m_FirstSeq[7] = 0;
            m_FirstSeq[8] = 0;
            m_FirstSeq[9] = 0;
            m_FirstSeq[10] = 0;
            m_FirstSeq[11] = 0;
            m_FirstSeq[12] = 0;
            m_FirstSeq[13] = 0;
            m_FirstSeq[14] = 0;
            m_FirstSeq[15] = 0;
            m_FirstSeq[16] = 0;
            m_FirstSeq[17] = 0;
            m_FirstSeq[18] = 0;
            m_FirstSeq[19] = 0;

            m_SecondSeq = new short[12];
            m_SecondSeq[0] = 0;
            m_SecondSeq[1] = 0;
            m_SecondSeq[2] = 0;
            m_SecondSeq[3] = 0;
            m_SecondSeq[4] = 0;
            m_SecondSeq[5] = 0;
            m_SecondSeq[6] = 0;
            m_SecondSeq[7] = 0;
            m_SecondSeq[8] = 0;
            m_SecondSeq[9] = 0;
            m_SecondSeq[10] = 0;
            m_SecondSeq[11] = 0;
        }

        public static IEnumerable<string> DecodeFile(string fileName)
        {
            var data = File.ReadAllBytes(fileName);
            // A single instance is created so the key indices persist across all lines of this
            // file.
            var enc = new MPSFileEncrypt();
            var ret = new List<string>();
            List<byte> line = null;
            foreach (byte b in data)
            {
                if(b == '\r' || b == '\n')
                {
                    // Line is still null after a preceding break, so a CRLF pair adds nothing
                    // extra.
                    if(line != null)
                    {
                        ret.Add(enc.Decode(line.ToArray()));
                        line = null;
                    }
                }
                else
                {
                    if (line == null)
                        line = new List<byte>();
                    line.Add(b);
                }
            }
            // Picks up a final line that has no trailing CR or LF.
            if(line != null)
            {
                ret.Add(enc.Decode(line.ToArray()));
                line = null;
            }
            return ret;
        }

        private string Decode(byte[] StringToDecode)
        {
            if (StringToDecode.Length == 0)
            {
                return "";
            }
            else
            {
                int I;
                StringBuilder sb = new StringBuilder();
                for (I = 0; I < StringToDecode.Length; I++)
                {
                    // Each byte yields exactly one char, with no text encoding applied.
                    char SeqChar = (char)(StringToDecode[I] - (m_FirstSeq[m_FirstSeqIndex] + m_SecondSeq[m_SecondSeqIndex]));
                    sb.Append(SeqChar);
                    // After 20 bytes the first index wraps and the second steps, so the key pair
                    // repeats every 20 × 12 = 240 bytes.
                    m_FirstSeqIndex = (m_FirstSeqIndex + 1) % (m_FirstSeq.Length);
                    if (m_FirstSeqIndex == 0)
                    {
                        m_SecondSeqIndex = (m_SecondSeqIndex + 1) % (m_SecondSeq.Length);
                    }
                }
                return sb.ToString();
            }
        }
    }
}

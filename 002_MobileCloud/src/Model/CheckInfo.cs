/*
 * Stores an Md5 string, an Adler32 int array and a BlockMd5 map from string keys to ints; it
 * computes and checks nothing itself, callers fill and read these values.
 */
using System.Collections.Generic;

namespace MobileCloud.Model
{
    public class CheckInfo
    {
        private string md5;
        private Dictionary<string,int> blockMd5;
        private int[] adler32;

        public string Md5
        {
            get { return md5; }
            set { md5 = value; }
        }
        public int[] Adler32
        {
            get { return adler32; }
            set { adler32 = value; }
        }

        public Dictionary<string, int> BlockMd5
        {
            get { return blockMd5; }
            set { blockMd5 = value; }
        }

    }
}

/*
 * Holds an id, a name and an integer file type for one item, as plain get/set properties that
 * store whatever is assigned without checks.
 */
using System;

namespace MobileCloud.Dialog
{
    class FFTObject
    {
        private String id;

        private String name;

        private int fileType;

        public String Id
        {
            get { return id; }
            set { id = value; }
        }
        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        public int FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }
    }
}

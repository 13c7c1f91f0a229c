/*
 * Holds one file or folder entry as plain properties plus an optional raw JSON object, and reads
 * typed values out of that JSON with fixed fallbacks instead of exceptions. Most properties are
 * simple stored values. FileSize is the exception: for share-view objects it is read from a JSON
 * string nested inside the raw object rather than from the stored field. The JSON helpers catch
 * any failure, including a null raw object, and return a default, so callers cannot tell a failed
 * read from a stored default. Dispose drops the JSON and tag references, after which the helpers
 * fall back.
 */
namespace ImClient
{
    using ImClient.util;
    using MobileCloud;
    using Newtonsoft.Json.Linq;
    using System;

    public class NorsarelFileInfo
    {
        private string id;
        private string parentId;
        private string ownerType;
        private string ownerId;
        private bool hasUpload;
        private int fileType;
        private string fileName;
        private string labelName;
        private string labelId;
        private string norsarelFileName;
        private long fileSize;
        private string hash;
        private string ctime;
        private string mtime;
        private FileObjectType objType;
        /// <summary>
        /// Raw JSON read by the Get*OfJson helpers and, for share views, by FileSize; it may be
        /// null, and then the helpers return their fallbacks.
        /// </summary>
        private Newtonsoft.Json.Linq.JObject objData;
        /// <summary>
        /// Caller-owned value carried with the entry; this class only stores and clears it.
        /// </summary>
        private object tag;
        private string fftStatus;

        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string ParentId
        {
            get
            {
                return this.parentId;
            }
            set
            {
                this.parentId = value;
            }
        }

        public string OwnerType
        {
            get
            {
                return this.ownerType;
            }
            set
            {
                this.ownerType = value;
            }
        }

        public string OwnerId
        {
            get
            {
                return this.ownerId;
            }
            set
            {
                this.ownerId = value;
            }
        }

        public bool HasUpload
        {
            get
            {
                return this.hasUpload;
            }
            set
            {
                this.hasUpload = value;
            }
        }

        public int FileType
        {
            get
            {
                return this.fileType;
            }
            set
            {
                this.fileType = value;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }

        public string LabelName
        {
            get
            {
                return this.labelName;
            }
            set
            {
                this.labelName = value;
            }
        }

        public string LabelId
        {
            get
            {
                return this.labelId;
            }
            set
            {
                this.labelId = value;
            }
        }

        public string NorsarelFileName
        {
            get
            {
                return this.norsarelFileName;
            }
            set
            {
                this.norsarelFileName = value;
            }
        }

        public long FileSize
        {
            get
            {
                // Share views keep their size in a JSON string under fileObjectView, which is
                // parsed again on every read; the stored field and its setter are not consulted
                // here. Example: fileObjectView holding {"size":2048} yields 2048.
                if (this.objType == FileObjectType.FileShareView)
                {
                    string jsonValue = this.GetStringValueOfJson("fileObjectView");
                    if (!string.IsNullOrEmpty(jsonValue))
                    {
                        try
                        {
                            Newtonsoft.Json.Linq.JObject objData = Newtonsoft.Json.Linq.JObject.Parse(jsonValue);
                            return Convert.ToInt64(CommonUtil.objToString(((Newtonsoft.Json.Linq.JToken)objData)["size"]));
                        }
                        catch (Exception)
                        {
                            // Unparseable text, or a size value that cannot be converted to a
                            // long, lands here as 0, the same result as an empty fileObjectView
                            // below.
                            return 0L;
                        }
                    }
                    return 0L;
                }
                return this.fileSize;
            }
            set
            {
                this.fileSize = value;
            }
        }

        public string Hash
        {
            get
            {
                return this.hash;
            }
            set
            {
                this.hash = value;
            }
        }

        public string Ctime
        {
            get
            {
                return this.ctime;
            }
            set
            {
                this.ctime = value;
            }
        }

        public string Mtime
        {
            get
            {
                return this.mtime;
            }
            set
            {
                this.mtime = value;
            }
        }

        /// <summary>
        /// FileType 0 and any other value split entries into exactly two kinds, so IsFold and
        /// IsFile always return opposite results.
        /// </summary>
        public bool IsFold()
        {
            return (this.FileType == 0);
        }

        public bool IsFile()
        {
            return (this.FileType != 0);
        }

        public FileObjectType ObjType
        {
            get
            {
                return this.objType;
            }
            set
            {
                this.objType = value;
            }
        }

        public object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }

        public string FftStatus
        {
            get
            {
                return this.fftStatus;
            }
            set
            {
                this.fftStatus = value;
            }
        }

        public Newtonsoft.Json.Linq.JObject ObjData
        {
            get
            {
                return this.objData;
            }
            set
            {
                this.objData = value;
            }
        }

        /// <summary>
        /// Indexing a null objData throws and is caught, so this returns an empty string both in
        /// that case and for any other failure.
        /// </summary>
        public string GetStringValueOfJson(string key)
        {
            try
            {
                return CommonUtil.objToString(this.objData[key]);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns -1 on any failure, such as a non-numeric value or a null objData, so a stored -1
        /// cannot be told apart from an error.
        /// </summary>
        public int GetIntValueOfJson(string key)
        {
            try
            {
                return Convert.ToInt32(CommonUtil.objToString(this.objData[key]));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Convert.ToBoolean accepts only true or false text in any letter case; other text throws
        /// and yields false, the same as a stored false.
        /// </summary>
        public bool GetBoolValueOfJson(string key)
        {
            try
            {
                return Convert.ToBoolean(CommonUtil.objToString(this.objData[key]));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the token itself, whatever its JSON type. It returns null when objData is null,
        /// and the JObject indexer also gives null for an absent key.
        /// </summary>
        public Newtonsoft.Json.Linq.JToken GetJObjectofJson(string key)
        {
            try
            {
                Newtonsoft.Json.Linq.JToken token = this.objData[key];
                return token;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Afterwards the helpers return their fallbacks and a share-view FileSize reads 0; other
        /// properties keep their values.
        /// </summary>
        public void Dispose()
        {
            this.objData = null;
            this.tag = null;
        }
    }
}

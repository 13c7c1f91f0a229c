/*
 * Holds one file or folder entry in two forms: typed fields filled by callers, and ObjData, the
 * raw JSON object the backend returned. Most properties just store and return their field.
 * FileSize instead switches on ObjType and, for share views, reads the size out of the raw JSON
 * rather than the field. The Get/Set...OfJson helpers read and replace single keys of ObjData,
 * turning any failure into a fixed default or a false result rather than an exception. Dispose
 * drops the raw JSON and Tag, after which every JSON helper falls back to those defaults.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

namespace MobileCloud {
    public class NorsarelFileInfo {

        private string id;  //主键
        private bool uploadPassWdType;//上传文件是否需要密码
        private string linkType;// 7:收藏;其它: 分享
        private string fileId;
        private string targetId;
        private string targetFileId;
        private string parentId;
        private string targetParentId;
        private string ownerType;//文件所有者类型;USER,LABLE
        private string ownerId;
        private bool hasUpload; //是否已上传
        private int fileType;
        private int nodeType;
        private String fileName;
        private String delOperatorName;
        private String path;  //路径
        private String labelName;
        private string receiveType;
        private String labelId;
        private string targetShareId;
        private string norsarelFileName;
        private long fileSize;
        private string hash;
        private string ctime; //创建时间
        private string mtime; //修改时间
        public string sourceName;//共享来源 
        public string status;//共享状态
        private string userList;//共享人
        private string outerLinkId;
        /// <summary>
        /// Both start at -1 rather than the 0 an int field would otherwise get; nothing in this
        /// class reads them, so callers decide what -1 means.
        /// </summary>
        private int iconType = -1;
        private int transferPercent = -1;//下载上传进度
        private bool isFavoriteFile;//是否是收藏文件
        /// <summary>
        /// Read by FileSize: FileShareView makes the size come from ObjData, and any other value
        /// uses the stored fileSize.
        /// </summary>
        private FileObjectType objType;
        /// <summary>
        /// Shared by FileSize and every JSON helper; while it is null, the getters return their
        /// defaults and the setters return false.
        /// </summary>
        private JObject objData;
        /// <summary>
        /// Untyped slots for extra values; Dispose clears tag but leaves tag2.
        /// </summary>
        private object tag,tag2;//用来保存额外属性。
        private string fftStatus;//文件操作历史操作状态 COMPLETE, PROCESSING, FAIL, CUTOUT,CUTOUT_SUCCESS,UPLOAD_COMPLETE,DELETE,RESTORE,COMMIT,COPY,COPY_COMPLETE,FAVORITE,CANCEL_FAVORITE
        private string discuGroupId;//所属讨论组ID

        public string Id {
            get { return id; }
            set { id = value; }
        }
        public bool UploadPassWdType {
            get { return uploadPassWdType; }
            set { uploadPassWdType = value; }
        }

        public string LinkType {
            get { return linkType; }
            set { linkType = value; }
        }

        public string FileID {
            get { return fileId; }
            set { fileId = value; }
        }

        public string TargetId {
            get { return targetId; }
            set { targetId = value; }
        }

        public string TargetFileId {
            get { return targetFileId; }
            set { targetFileId = value; }
        }

        public string ParentId {
            get { return parentId; }
            set { parentId = value; }
        }

        public string TargetParentId {
            get { return targetParentId; }
            set { targetParentId = value; }
        }

        public string OwnerType {
            get { return ownerType; }
            set { ownerType = value; }
        }

        public string OwnerId {
            get { return ownerId; }
            set { ownerId = value; }
        }

        public bool HasUpload {
            get { return hasUpload; }
            set { hasUpload = value; }
        }

        public int FileType {
            get { return fileType; }
            set { fileType = value; }
        }

        public int NodeType {
            get { return nodeType; }
            set { nodeType = value; }
        }

        public string FileName {
            get { return fileName; }
            set { fileName = value; }
        }

        public string DelOperatorName {
            get { return delOperatorName; }
            set { delOperatorName = value; }
        }

        public string Path {
            get { return path; }
            set { path = value; }
        }

        public string LabelName {
            get { return labelName; }
            set { labelName = value; }
        }

        public string ReceiveType {
            get { return receiveType; }
            set { receiveType = value; }
        }

        public string LabelId {
            get { return labelId; }
            set { labelId = value; }
        }

        public string TargetShareId {
            get { return targetShareId; }
            set { targetShareId = value; }
        }

        public string NorsarelFileName {
            get { return norsarelFileName; }
            set { norsarelFileName = value; }
        }

        public long FileSize {
            get {
                if (this.objType == FileObjectType.FileShareView) {
                    //分享项在 fileObjectView 键值中提取文件大小。
                    string strFileObjectView = this.GetStringValueOfJson("fileObjectView");
                    if (!string.IsNullOrEmpty(strFileObjectView)) {
                        try {
                            JObject jobj = JObject.Parse(strFileObjectView);
                            // If the size token converts to the text "2048", this returns 2048;
                            // text that is not a whole number, or is too big for a long, makes
                            // Convert throw.
                            long nRes = Convert.ToInt64(Util.objToString(jobj["size"]));
                            return nRes;
                        } catch (Exception) {
                            return 0;
                        }
                    }
                    return 0;
                } else { 
                    // Any ObjType other than FileShareView, including an unset one, returns what
                    // the setter stored.
                    return fileSize;
                }
            }
            // Always stores the value, but the getter ignores it while ObjType is FileShareView.
            set { fileSize = value; }
        }


        public string Hash {
            get { return hash; }
            set { hash = value; }
        }

        public string Ctime {
            get { return ctime; }
            set { ctime = value; }
        }

        public string Mtime {
            get { return mtime; }
            set { mtime = value; }
        }

        public string SourceName {
            get { return sourceName; }
            set { sourceName = value; }
        }

        public string Status {
            get { return status; }
            set { status = value; }
        }

        public string UserList {
            get { return userList; }
            set { userList = value; }
        }

        public string OuterLinkId {
            get { return outerLinkId; }
            set { outerLinkId = value; }
        }

        /// <summary>
        /// 是否是文件夹
        /// </summary>
        /// <returns></returns>
        public bool IsFold() {
            return this.FileType == 0;
        }

        /// <summary>
        /// 是否是文件
        /// </summary>
        /// <returns></returns>
        public bool IsFile() {
            // Exact negation of IsFold, so every FileType other than 0, negative values included,
            // counts as a file, and exactly one of the two is true.
            return !(this.FileType == 0);
        }

        /// <summary>
        /// NodeType
        /// </summary>
        /// <returns></returns>
        public bool IsNode() {
            return this.nodeType == 0;
        }

        public int IconType {
            get { return iconType; }
            set { iconType = value; }
        }

        public int TransferPercent {
            get { return transferPercent; }
            set { transferPercent = value; }
        }

        public bool IsFavoriteFile {
            get { return isFavoriteFile; }
            set { isFavoriteFile = value; }
        }

        public FileObjectType ObjType {
            get { return objType; }
            set { objType = value; }
        }

        public object Tag{
            get { return tag; }
            set { tag = value; }
        }

      
        public object Tag2
        {
            get { return tag2; }
            set { tag2 = value; }
        }

        public string FftStatus {
            get { return fftStatus; }
            set { fftStatus = value; }
        }

        /// <summary>
        /// 后台返回的原始对象数据
        /// </summary>
        public JObject ObjData
        {
            get { return objData; }
            set { objData = value; }
        }

        public string DiscuGroupId {
            get { return discuGroupId; }
            set { discuGroupId = value; }
        }
       

        /// <summary>
        /// 根据Key从后台返回的原始对象数据中获取相应string value
        /// </summary>
        /// <param name="key">string属性</param>
        /// <returns>string值</returns>
        public string GetStringValueOfJson(string key) {
            // Any exception from the key lookup or from Util.objToString is swallowed, so callers
            // get "" both for a null ObjData and for a failed read.
            try {
                if (this.objData != null) {
                    return Util.objToString(this.objData[key]);
                }
            } catch (Exception) {
              
            }
            return "";
        }
        /// <summary>
        /// 设置相应后台返回的原始对象数据中的string value
        /// </summary>
        /// <param name="key">string属性</param>
        /// <param name="value">string值</param>
        /// <returns>string值</returns>
        public bool SetStringValueOfJson(string key, string value) {
            try {
                // Remove comes first because JObject.Add throws when the key already exists;
                // Remove on an absent key just returns false, so both a new and an existing key
                // end up holding the value.
                this.objData.Remove(key);
                this.objData.Add(key, value);
                return true;
            } catch (Exception ex) {
                // Also reached with a null ObjData, since Remove then throws
                // NullReferenceException.
                return false;
            }
        }
        /// <summary>
        /// 根据Key从后台返回的原始对象数据中获取相应int value
        /// </summary>
        /// <param name="key">int属性</param>
        /// <returns>int值</returns>
        public int GetIntValueOfJson(string key) {
            try {
                if (this.objData != null) {
                    // Text such as "12" gives 12; non-numeric text or a value beyond the int range
                    // makes Convert throw, and the method returns -1.
                    return Convert.ToInt32(Util.objToString(this.objData[key]));
                }
            } catch (Exception ex) {
            }
            // -1 is both the failure result and a possible stored value, so a caller cannot tell
            // them apart from this return alone.
            return -1;
        }
        /// <summary>
        /// 设置相应后台返回的原始对象数据中的int value
        /// </summary>
        /// <param name="key">int属性</param>
        /// <param name="value">int值</param>
        /// <returns>int值</returns>
        public bool SetIntValueOfJson(string key, int value) {
            try {
                // Same remove-then-add order as SetStringValueOfJson; the value is stored as a
                // JSON integer, not as text.
                this.objData.Remove(key);
                this.objData.Add(key, value);
                return true;
            } catch (Exception ex) {
                return false;
            }
        }
        /// <summary>
        /// 根据Key从后台返回的原始对象数据中获取相应的bool value
        /// </summary>
        /// <param name="key">bool属性</param>
        /// <returns>bool值</returns>
        public bool GetBoolValueOfJson(string key) {
            try {
                if (this.objData != null) {
                    // Convert.ToBoolean accepts "True" or "false" in any letter case; other text
                    // throws and the method returns false, the same result as a stored false.
                    return Convert.ToBoolean(Util.objToString(this.objData[key]));
                }
            } catch (Exception ex) {
            }
            return false;
        }
        /// <summary>
        /// 根据Key从后台返回的原始对象数据中的相应对象
        /// </summary>
        /// <param name="key">Jobject属性</param>
        /// <returns>Jobject值</returns>
        public JToken GetJObjectofJson(string key) {
            try {
                if (this.objData != null) {
                    // Returns the token held inside ObjData, not a copy, so changing it changes
                    // ObjData; a missing key yields null from the indexer.
                    return this.objData[key];
                }
            } catch (Exception ex) {
            }
            return null;
        }
        public void Dispose() {
            // After this, FileSize for share views drops to 0 and the JSON helpers give their
            // defaults, while the typed fields and tag2 keep their values.
            this.objData = null;
            this.tag = null;
        }
    }
}

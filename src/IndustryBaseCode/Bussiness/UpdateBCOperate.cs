/*
 * Reads dated code-table update files from a USB disk, copies each one to a local folder, checks
 * its content with CRC32 and, if it passes, replaces one database code table with the file's data.
 * The flag chooses both the file extension and the table. The id of the inserted disk reaches this
 * class only through the insert-event handler, which stores it in a field; opening, listing,
 * copying and deleting on the disk all use that stored id. After a successful update, the file is
 * deleted from the local folder and from the disk.
 */
using System;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper.IndustryBaseCode.Bussiness
{
    /// <summary>
    /// 用于更新行业
    /// </summary>
    public class UpdateBCOperate
    {
        /// <summary>
        /// 记录日志对象
        /// </summary>
        private Logger U_logger = PublicLogger.Log;       

     
        /// <summary>
        /// 记录检测到的Ｕ盘设备的ＩＤ信息，用于打开和关闭Ｕ盘
        /// </summary>
        private string UDisk_id;

        /// <summary>
        /// 国标品牌领域
        /// </summary>
        private string CIGBRANDEXT = ".cbe";

        /// <summary>
        /// 国标企业
        /// </summary>
        private string ORGEXT = ".oge";

        /// <summary>
        /// 国标原产地
        /// </summary>
        private string COUNTRYEXT = ".cte";

        /// <summary>
        /// 读取Ｕ盘的库类
        /// </summary>
		private Dorvilix.Commerce.UDiskModel.UDiskCollection uDiskCollection = new Dorvilix.Commerce.UDiskModel.UDiskCollection();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// 
        public UpdateBCOperate()
        {

        }

        /// <summary>
        ///  从Ｕ盘中更新国标代码表
        /// </summary>
        /// <returns></returns>
        public bool UpdateDataFromDevice(int flag,string DBConnection,string brand)
        {
            // extStr stays empty when flag is not 0, 1 or 2, so no file matches and the method
            // ends with the "no update file" message and returns false.
            string extStr="";
            bool isUpdate=false;
            bool isDel=false;
            U_logger.Info("进入函数UpdateDataFromDevice中，开始更新代码！");
            if (flag == 0)
            {
                extStr = CIGBRANDEXT;
            }
            else if (flag == 1)
            {
                extStr = ORGEXT;
            }
            else if (flag == 2)
            {
                extStr = COUNTRYEXT;
            }
            bool isCanUpdate=false;//用于判断在u盘中是否有能够更新的文件，如果没有将不进行任何更新动作
            // Subscribing before InitUserKey lets UInsertOrOutEvent record UDisk_id from the
            // insert events raised during initialisation; OpenAUDisk depends on that id being set.
            // An earlier call's subscription is removed first, so the handler is subscribed once.
            uDiskCollection.UDiskDevEvent -= new Dorvilix.Commerce.UDiskModel.UserKeyDevEvent(UInsertOrOutEvent);
            uDiskCollection.UDiskDevEvent += new Dorvilix.Commerce.UDiskModel.UserKeyDevEvent(UInsertOrOutEvent);
            uDiskCollection.InitUserKey();
            bool isOpen=uDiskCollection.OpenAUDisk(UDisk_id);
            if (!isOpen)
            {
                U_logger.Error(UDisk_id + "  U盘设备打开失败！");
            }
            else
            {
                // The stored disk id is also used as the drive argument for listing, opening and
                // deleting files.
                string local_Drive=UDisk_id;

                int count=uDiskCollection.GetFileCount(local_Drive);//获取该U盘上的文件个数
                for (int i = 0; i <count; i++)
                {
                    
                    string fileName = uDiskCollection.GetFileNameAt(local_Drive, i);
                    // Only a name ending in the extension is taken, since the substring below strips
                    // it as the suffix.
                    if (extStr != "" && fileName.EndsWith(extStr))
                    {
                        if (!IsPlainFileName(fileName))
                        {
                            U_logger.Error("更新文件名" + fileName + "不是有效的文件名！不能更新！");
                            continue;
                        }
                        // For flag 0, a name made of fourteen digits plus ".cbe" is 18 characters
                        // long, so 18 − 4 leaves the 14-character stem that is read as a
                        // timestamp.
                        string filenamestr = fileName.Substring(0, fileName.Length - extStr.Length);
                        try
                        {
                            // ChangeFileNameToDate throws if the remaining name is shorter than 14
                            // characters. Such a name, or one that fails to parse, is logged at
                            // Debug level and the file is skipped.
                            string strOptime = ChangeFileNameToDate(filenamestr);
                            // The parsed value is not used; the parse only checks that the stem is
                            // a valid timestamp.
                            DateTime optime = DateTime.Parse(strOptime);
                        }
                        catch
                        {
                            U_logger.Debug("更新文件不是日期格式！不能更新！");
                            continue;
                        }
                        // This is set before the copy and the CRC check, so a file with a matching
                        // name that is later rejected still means the "no update file" message is
                        // not shown.
                        isCanUpdate = true;//U盘上有可更新的数据文件
                        // The returned folder is the same whether or not the copy succeeded, so
                        // GetData may then read a missing file and return an empty string; data
                        // that fails the CRC32 check leaves the table and the drive as they are.
                        string whereFolder = writeFileToFolder(fileName);
                        //(1)更新国标品牌领域表
                        if (flag == 0)
                        {
                            // In every branch the old table rows are deleted only after the CRC
                            // check passes, so rejected data leaves the existing codes in place;
                            // flags 0, 1 and 2 insert with codes 2/"S2", 3/"S3" and 4/"S4".
                            DBOperate dbOp = new DBOperate(DBConnection);
                            string strData = GetData(fileName, whereFolder);
                            if (!CRC32.CheckResult(strData))
                                continue;
                            dbOp.DeleteDBBaseCode(flag,DBConnection);//删除映射表数据中相关的国标品牌领域的数据
                            dbOp.InsertBaseCode(strData, 2, brand, "S2");
                            isDel = true;
                        }
                        //国标企业、原产国更新完后存到数据库。
                        else if (flag == 1)
                        {
                            DBOperate dbOp = new DBOperate(DBConnection);
                            string strData = GetData(fileName, whereFolder);
                            if (!CRC32.CheckResult(strData))
                                continue;
                            dbOp.DeleteDBBaseCode(flag, DBConnection);
                            //(2)更新国标企业表
                            dbOp.InsertBaseCode(strData, 3, brand, "S3");
                            isDel = true;
                        }
                        else if (flag == 2)
                        {
                            DBOperate dbOp = new DBOperate(DBConnection);
                            string strData = GetData(fileName, whereFolder);
                            if (!CRC32.CheckResult(strData))
                                continue;
                            dbOp.DeleteDBBaseCode(flag, DBConnection);
                            //（3）国标原产国
                            dbOp.InsertBaseCode(strData, 4, brand, "S4");
                            isDel = true;
                        }

                        if (isDel)
                        {
                            // Cleanup order: the local copy is removed first, then the disk is
                            // closed and reopened so that the file at index i can be deleted from
                            // it, then the disk is closed again.
                            System.IO.File.Delete(whereFolder + @"\" + fileName);
                            uDiskCollection.CloseAUDisk(local_Drive);
                            uDiskCollection.OpenAUDisk(local_Drive);
                            uDiskCollection.DeleteFile(local_Drive, i);
                            uDiskCollection.CloseAUDisk(local_Drive);
                            isUpdate = true;
                        }
                    }
                }
            }
            // This close runs whether or not the open succeeded.
            uDiskCollection.CloseAUDisk(UDisk_id);

            if (!isCanUpdate)
            {
                MessageHelper.MsgInfo("U盘中没有需要的数据更新文件！");
                U_logger.Debug("U盘中没有需要的数据更新文件！");
                isUpdate = false;
            }
            return isUpdate;
        }
        /// <summary>
        /// 将文件中存储时间生成日期格式
        /// </summary>
        /// <param name="strDate">时间的string字符串</param>
        /// <returns></returns>
        public string ChangeFileNameToDate(string strDate)
        {
            U_logger.Info("进入到ChangeFileNameToDate拼成日期格式函数！");

            // The stem must be at least 14 characters long or Substring throws, and any characters
            // after the fourteenth are ignored; for example, "12345678901234" becomes "1234-56-78
            // 90:12:34", which DateTime.Parse in the caller then rejects.
            string year = strDate.Substring(0, 4);
            string month = strDate.Substring(4, 2);
            string day = strDate.Substring(6, 2);
            string hour = strDate.Substring(8, 2);
            string minute = strDate.Substring(10, 2);
            string second = strDate.Substring(12, 2);
            string strDateTime = year + "-" + month + "-" + day +" "+ hour + ":" + minute + ":" + second;
            return strDateTime;
        }
        //从U盘中检测到插入
        /// <summary>
        /// 收到插入事件后，记录当前插入的Ｕ盘ＩＤ信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UInsertOrOutEvent(object sender, Dorvilix.Commerce.UDiskModel.UDiskEventArgs e)
        {
            // Only insertion events update the id; a removal event leaves the last recorded id in
            // place.
            if (e.UDiskStatus)//如果该设备已经插入到电脑中
            {
                UDisk_id = e.UDiskID;
            }
        }

        /// <summary>
        /// 取出文件中的内容
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetData(string fileName, string path)
        {
            U_logger.Info("进入到函数GetData，获取文件的内容中！");
            string strData = "";
            try
            {
                // The file is read with the system's default ANSI code page and read from the
                // folder returned by writeFileToFolder.
                System.IO.StreamReader sr = new System.IO.StreamReader(path + @"\" + fileName, System.Text.Encoding.Default);
                while (!sr.EndOfStream)
                {
                    // ReadLine removes line breaks, so all lines are joined into one string with
                    // no separators before the CRC check; a read failure returns an empty string,
                    // or whatever was read before the failure.
                    strData += sr.ReadLine();
                }
                U_logger.Debug("更新文件的内容是：" + strData);
                sr.Close();
            }
            catch (Exception ex)
            {
                U_logger.Error("读取文件" + fileName + "失败！！！", ex.ToString());
            }
            return strData;
        }

        /// <summary>
        /// 读文件功能
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>返回文件所在查盘符</returns>
        public string writeFileToFolder(string fileName)
        {
            // A fixed local folder is used as the staging area and is created if it does not
            // exist.
            string whereFolder = "C:\\ICSS";
            if (!System.IO.Directory.Exists(whereFolder))
            {
                System.IO.Directory.CreateDirectory(whereFolder);
            }

            bool isCopied=false;
            try
            {
                // A failed copy or a thrown exception is only logged; the folder path is returned
                // in every case.
                isCopied=uDiskCollection.ReadFromUDisk(UDisk_id, fileName, whereFolder + "\\" + fileName);
            }
            catch (Exception ex)
            {
                U_logger.Error(" 将Ｕ盘中的更新拷贝到临时文件夹失败！！！",ex.ToString());
            }
            if (isCopied)
            {
                U_logger.Debug("已经将Ｕ盘中的更新文件拷贝到临时文件夹："+whereFolder+"下");
            }
            else
            {
                U_logger.Error("将Ｕ盘中的更新文件拷贝到临时文件夹：" + whereFolder + "下，失败！！！");
            }
            return whereFolder;
        }

        /// <summary>
        /// 判断文件名是否为不含路径的单一文件名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static bool IsPlainFileName(string fileName)
        {
            try
            {
                // Rejects null or empty names, "." and "..", and any name that contains a
                // directory part, because Path.GetFileName removes that part and the comparison
                // then fails.
                return !string.IsNullOrEmpty(fileName)
                    && fileName != "." && fileName != ".."
                    && fileName == System.IO.Path.GetFileName(fileName);
            }
            catch (ArgumentException)
            {
                // Path.GetFileName throws ArgumentException for characters it does not accept;
                // such names are treated as invalid.
                return false;
            }
        }
        
    }
}

namespace UpYunLibrary
{
    /// <summary>
    /// 文件夹对象
    /// </summary>
    public class FolderItem
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        public string filename;
        /// <summary>
        /// 文件类型 F-文件夹 文件类型为文件实际类型
        /// </summary>
        public string filetype;
        /// <summary>
        /// 文件大小 单位byte
        /// </summary>
        public int size;
        /// <summary>
        /// 子文件夹数量
        /// </summary>
        public int number;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="filename">文件名称</param>
        /// <param name="filetype">文件类型</param>
        /// <param name="size">文件大小</param>
        /// <param name="number">子文件夹数量</param>
        public FolderItem(string filename, string filetype, int size, int number)
        {
            // Values are stored unchanged.
            this.filename = filename;
            this.filetype = filetype;
            // An int holds at most 2,147,483,647 bytes.
            this.size = size;
            this.number = number;
        }
    }
}

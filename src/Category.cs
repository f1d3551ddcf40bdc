/*
 * Data-contract model for a category (directory name plus display name) and for a contents item
 * that holds a list of image lines with title, caption, message, hints, font size and color. Each
 * ContentLine checks its image file when created and caches the result as a bit set of
 * ERROR_STATUS flags. errCodeToString turns those flags into warning text, getListViewItem puts a
 * line into a ListView row, and Contents.isErrorContents reports whether any line carries a flag.
 * AddImages adds only images that pass every check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Media;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
namespace SotaRec_Photo
{
    [DataContract]
    public class Category
    {
        [DataMember]
        public string dirName;
        [DataMember]
        public string putName;//表示名

        /// <summary>
        /// カテゴリ名の最大文字数
        /// </summary>
        public const int MAX_CATEGORY_NAME_LENGTH = 8;

        public Category(string dirName, string putName)
        {
            this.dirName = dirName;
            this.putName = putName;
        }
    }

    [DataContract]
    public class Contents : Category
    {
        [DataContract]
        public class ContentLine
        {
            /// <summary>
            /// 3 * 1024 * 1024 = 3,145,728 bytes; the check uses &gt;=, so a file of exactly that
            /// size is already flagged.
            /// </summary>
            public const int MAX_FILE_SIZE = 3 * 1024 * 1024;//3MBまで
            public const int MAX_WIDTH = 4096;
            public const int MAX_HEIGHT = 4096;

            public const int HINT_MAX = 3;
            public const int TITLE_MAX_LENGTH = 15;
            public const int ABOUT_MAX_LENGTH = 100;
            public const int ABOUT_SAY_MAX_LENGTH = 140;
            public const int HINT_SAY_MAX_LENGTH = 50;

            public const int TEXT_SIZE_MIN = 45;
            public const int TEXT_SIZE_MAX = 65;
            public const int TEXT_SIZE_STEP = 5;

            [DataMember]
            public string imagePath;

            /// <summary>
            /// Not a DataMember, so it is not saved; a deserialized line reads NONE here until
            /// updateErrorStatus runs again.
            /// </summary>
            private ERROR_STATUS _errorStatus = ERROR_STATUS.NONE;
            [DataMember]
            public string title;
            [DataMember]
            public string caption;
            [DataMember]
            public string message;

            /// <summary>
            /// シャローコピー
            /// </summary>
            /// <returns></returns>
            public ContentLine Clone()
            {
                // Every field is a string, an int or an enum, so the copy shares only immutable
                // strings and edits to it do not reach the original.
                return (ContentLine)this.MemberwiseClone();
            }
            /// <summary>
            /// 画像ファイルの名前
            /// </summary>
            public string imageName
            {
                get
                {
                    if (string.IsNullOrEmpty(imagePath) == true)
                    {
                        return "";
                    }
                    return Path.GetFileName(imagePath);
                }
            }
            /// <summary>
            /// 画像ファイルがあるか
            /// </summary>
            public bool isExist
            {
                get
                {
                    if (string.IsNullOrEmpty(imagePath) == true)
                    {
                        return false;
                    }
                    return File.Exists(imagePath);
                }
            }
            public enum ERROR_STATUS : int
            {
                NONE            = 0x0,//正常
                NOT_EXIST       = 0x0001,//画像ファイルなし
                ILLEGAL_FORMAT  = 0x0002,//不正フォーマット
                FILESIZE_OVER   = 0x0004,//ファイルサイズ超え
                WIDTH_OVER      = 0x0008,//横長過ぎた
                HEIGHT_OVER     = 0x0010,//縦長過ぎた
                ILLEGAL_FILENAME = 0x0020,//ファイル名が全角
            }
            public ERROR_STATUS errorStatus
            {
                get
                {
                    return _errorStatus;
                }
            }
            /// <summary>
            /// Re-runs all image checks; errorStatus returns only the cached value, so call this
            /// after imagePath changes or the file on disk may have changed.
            /// </summary>
            public void updateErrorStatus()
            {
                _errorStatus = _getErrorStatus();
            }


            private ERROR_STATUS _getErrorStatus()
            {
                ERROR_STATUS respons = ERROR_STATUS.NONE;
                // A missing file returns NOT_EXIST alone, with no other flag combined.
                if (isExist == false)
                {
                    return ERROR_STATUS.NOT_EXIST;
                }
                try
                {
                    // Loading the image settles format and dimensions; a file that GDI+ cannot
                    // read lands in the catch and is reported as ILLEGAL_FORMAT only.
                    System.Drawing.Image img = System.Drawing.Image.FromFile(imagePath);

                    if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg) == false)
                    {
                        // Flags accumulate: a 5000 x 100 PNG gives ILLEGAL_FORMAT | WIDTH_OVER =
                        // 0x000A.
                        respons |= ERROR_STATUS.ILLEGAL_FORMAT;
                    }
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(imagePath);
                    if (fileInfo.Length >= MAX_FILE_SIZE)
                    {
                        respons |= ERROR_STATUS.FILESIZE_OVER;
                    }
                    if (img.Width > MAX_WIDTH)
                    {
                        respons |= ERROR_STATUS.WIDTH_OVER;
                    }
                    if (img.Height > MAX_HEIGHT)
                    {
                        respons |= ERROR_STATUS.HEIGHT_OVER;
                    }
                    // Names with any double-byte character fail here. Names that are all
                    // single-byte are then tested against katakana ranges, including the
                    // half-width forms that code page 932 stores in one byte each, which the
                    // byte-count test lets through.
                    if (isOneByteChar(imageName) == false)
                    {
                        respons |= ERROR_STATUS.ILLEGAL_FILENAME;
                    }
                    else
                    {
                        //カタカナファイル名はエラーにする
                        if (Regex.IsMatch(Path.GetFileNameWithoutExtension(imageName), @"^[\p{IsKatakana}\u31F0-\u31FF\u3099-\u309C\uFF65-\uFF9F]+$"))
                        {
                            respons |= ERROR_STATUS.ILLEGAL_FILENAME;
                        }
                    }

                    img.Dispose();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.StackTrace);
                    return ERROR_STATUS.ILLEGAL_FORMAT;
                }
                return respons;
            }
            private bool isOneByteChar(string str)
            {
                //カタカナとか
                if (System.Text.Encoding.GetEncoding(932).GetBytes(str).Length != str.Length)
                {
                    return false;
                }
                
                return true;
            }

            public string[] hints
            {
                get
                {
                    // An empty _hints yields a one-element array holding "", not an empty array.
                    return _hints.Split(',');
                }
            }

            /// <summary>
            /// 本文の文字サイズ
            /// </summary>
            [DataMember]
            public int fontSize = 55;
            /// <summary>
            /// Stored as 0xRRGGBB; 0xFFffff is white.
            /// </summary>
            [DataMember]
            public int fontColor = 0xFFffff;
            [DataMember]
            public string _hints = "";

            public ContentLine(string path)
            {
                imagePath = path;
                // The checks run in the constructor, so creating a line reads the file from disk.
                updateErrorStatus();
            }

            public string errCodeToString(ERROR_STATUS err)
            {
                string respons = "";
                // NOT_EXIST replaces every other message. Otherwise each set flag appends one line
                // ending in CRLF, in the order format, file name, size, width, height. The size
                // text divides by 1024*1024, giving 3.
                if ((err & ERROR_STATUS.NOT_EXIST) != 0)
                {
                    respons = "ファイルが見つかりません。";
                }
                else
                {
                    if ((err & ERROR_STATUS.ILLEGAL_FORMAT) != 0)
                    {
                        respons += "画像形式が異なります。\r\n";
                    }
                    if ((err & ERROR_STATUS.ILLEGAL_FILENAME) != 0)
                    {
                        respons += "ファイル名に日本語や全角文字が含まれています。\r\n";
                    }
                    if ((err & ERROR_STATUS.FILESIZE_OVER) != 0)
                    {
                        respons += "ファイルサイズが" + (MAX_FILE_SIZE/(1024 * 1024)) + "MBを超えています。\r\n";
                    }
                    if ((err & ERROR_STATUS.WIDTH_OVER) != 0)
                    {
                        respons += "画像の横幅が" + MAX_WIDTH + "ピクセルを超えています。\r\n";
                    }
                    if ((err & ERROR_STATUS.HEIGHT_OVER) != 0)
                    {
                        respons += "画像の縦幅が" + MAX_HEIGHT + "ピクセルを超えています。\r\n";
                    }
                }
                return respons;
            }

            /// <summary>
            /// ListView用のアイテムを返す
            /// </summary>
            /// <returns></returns>
            public ListViewItem getListViewItem()
            {
                string err = errCodeToString(errorStatus);
                // Columns in order: file name, title, caption, message, raw hint string, color,
                // font size, error text. The color is masked to 24 bits and printed as six hex
                // digits, so 0xFFFFFF becomes "#FFFFFF".
                ListViewItem item = new ListViewItem(new string[] { imageName, title, caption, message, _hints, "#" + (fontColor & 0xFFFFFF).ToString("X6"), fontSize.ToString(), err });

                // Turning off the item style lets sub-item 5 show the font color as its
                // background.
                item.UseItemStyleForSubItems = false;
                item.SubItems[5].BackColor = Color.FromArgb(fontColor & 0xFFFFFF);
                // A row with errors gets image index 2 and a tooltip naming the file and listing
                // its problems.
                if (string.IsNullOrEmpty(err) == false)
                {
                    item.ImageIndex = 2;
                    item.ToolTipText = "'" + imageName + "':画像に問題があります。\n" + err;
                }
                // The Tag lets a handler for a selected row get back to this line.
                item.Tag = this;
                return item;

            }
        }

        //カラム
        [DataMember]
        public List<ContentLine> colums = new List<ContentLine>();

        /// <summary>
        /// One path per line, in list order; a line with a null path contributes null.
        /// </summary>
        public string[] columnsPath
        {
            get
            {
                List<string> list = new List<string>();
                foreach (ContentLine c in colums)
                {
                    list.Add(c.imagePath);
                }
                return list.ToArray();
            }
        }

        public string[] columnsFileNames
        {
            get 
            {
                // columnsPath builds a new array on each call, so replacing entries here leaves
                // colums untouched; "C:\pics\a.jpg" becomes "a.jpg".
                string[] list = columnsPath;
                if (list != null && list.Length > 0)
                {
                    for (int i = 0; i < list.Length; i++)
                    {
                        list[i] = Path.GetFileName(list[i]);
                    }
                }
                return list;
            }
        }

        //コンストラクタ
        public Contents(string dirName, string _putName)
            : base(dirName, _putName)
        {

        }

        [DataMember]
        public	bool	isOrder = false;

        /// <summary>
        /// Each path becomes a ContentLine, checked at construction. A line with any flag is left
        /// out of colums, so only images with status NONE are appended, in the order given. The
        /// same failing path given twice makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public void AddImages(string[] path)
        {
            Dictionary<string ,ContentLine.ERROR_STATUS> errorStates = new Dictionary<string,ContentLine.ERROR_STATUS>();

            foreach (string pic in path)
            {
                ContentLine newLine = new ContentLine(pic);
                if (newLine.errorStatus != ContentLine.ERROR_STATUS.NONE)
                {
                    errorStates.Add(pic, newLine.errorStatus);
                }
                else
                {
                    colums.Add(newLine);
                }
            }

        }

        /// <summary>
        /// Reads the cached status of each line, so the answer reflects the last check rather than
        /// the current files; an empty list gives false.
        /// </summary>
        public bool isErrorContents()
        {
            foreach (ContentLine i in colums)
            {
                if (i.errorStatus != ContentLine.ERROR_STATUS.NONE)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

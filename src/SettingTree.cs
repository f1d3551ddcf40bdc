/*
 * Tree of category and contents nodes shown in a TreeView and saved through data contracts. Parent
 * and child links live only in memory. Before saving, makeTreeNodeArray flattens the tree into a
 * list and writes ID, parentID and childIDList; after loading, remakeTreeNodeArray rebuilds the
 * links from those IDs. putName and getTreeNode read through to the Category or Contents object a
 * node wraps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace SotaRec_Photo
{
    [DataContractAttribute]
    public class BaseTreeElement
    {

        [DataMember]
        public string ID;//unique!
        [DataMember]
        public string[] childIDList;
        [DataMember]
        public string parentID;//root の場合は要素なしで良いかも

        /// <summary>
        /// In-memory link set by addChild and insChild; it is not a DataMember, so after loading it
        /// comes back only through remakeTreeNodeArray.
        /// </summary>
        public BaseTreeElement parent;
        public readonly CONTENTS_TYPE type;
        private string _putName = "";

        /// <summary>
        /// Category and contents nodes keep the name in their wrapped object, so reading or setting
        /// it here uses that object; only other nodes use _putName.
        /// </summary>
        public string putName
        {
            //_putNameの getter, setter
            get
            {
                if (this is ContentsTreeElement)
                {
                    return (this as ContentsTreeElement).contents.putName;
                }
                else if (this is CategoryTreeElement)
                {
                    return (this as CategoryTreeElement).category.putName;
                }
                return _putName;
            }
            
            set
            {
                if (this is ContentsTreeElement)
                {
                    (this as ContentsTreeElement).contents.putName = value;
                    return;
                }
                else if (this is CategoryTreeElement)
                {
                    (this as CategoryTreeElement).category.putName = value;
                    return;
                }
                _putName = value;
            }
        }
        private List<BaseTreeElement> _child = new List<BaseTreeElement>();
        public List<BaseTreeElement> child
        {
            //_childの getter, setter
            get
            {
                // The data contract serializer does not run field initializers, so a loaded node
                // starts with _child null; the getter replaces it with an empty list before
                // anything is added.
                if (_child == null)
                {
                    child = new List<BaseTreeElement>();
                }
                return _child;
            }
            set
            {
                _child = value;
            }
        }
        public enum CONTENTS_TYPE : int
        {
            BASE = 0,//無し(使わない)
            CATEGORY = 1,
            CONTENTS = 2,
        }

        public BaseTreeElement(CONTENTS_TYPE t)
        {
            type = t;
        }

        /// <summary>
        /// 配下にカテゴリ・コンテンツを追加
        /// </summary>
        /// <param name="c"></param>
        public void addChild(BaseTreeElement c)
        {
            // Sets the back link first so path and other upward walks see the new parent.
            c.parent = this;
            child.Add(c);
        }
        public void insChild(int index, BaseTreeElement c)
        {
            c.parent = this;
            // List.Insert accepts 0 through Count; any other index throws
            // ArgumentOutOfRangeException.
            child.Insert(index, c);
        }
        public void delChild(BaseTreeElement c)
        {
            // Removes the first occurrence only; a node not in the list is ignored.
            if (child.Contains(c))
            {
                child.Remove(c);
            }
        }

        /// <summary>
        /// Builds TreeView nodes for this element's children, recursing so each node carries its
        /// subtree. hasError is only set to true here, so the caller must start it at false; one
        /// contents node with a bad image anywhere below sets it. Icons are 0 for a category, 1 for
        /// contents, 3 for contents with errors and -1 otherwise.
        /// </summary>
        public TreeNode[] getTreeNode(ref	bool	hasError)
        {
            List<TreeNode> resNode = new List<TreeNode>();
            foreach (BaseTreeElement elem in child)
            {
                int		iconId = -1;

                //data構造体が見つかったらこっち側の表示名をそれにできる
                string putName = elem.putName;

                if (elem is ContentsTreeElement)
                {
                    if ((elem as ContentsTreeElement).contents.isErrorContents() == true)
                    {
                        hasError = true;
                        iconId = 3;//エラー
                    }
                    else
                    {
                        iconId = 1;
                    }
                }
                else if (elem is CategoryTreeElement)
                {
                    iconId = 0;
                }
                // A blank name gets placeholder text so the node stays visible and selectable.
                if (string.IsNullOrEmpty(putName))
                {
                    putName = "(名前がありません)";
                }

                var node = new TreeNode(putName, iconId, iconId, elem.getTreeNode(ref hasError));
                // The Tag holds the element so selection handlers can reach the model.
                node.Tag = elem;
                resNode.Add(node);
            }
            return resNode.ToArray();
        }

        public static void makeTreeNodeArray(BaseTreeElement rootNode, ref List<BaseTreeElement> list)
        {
            // Overload for callers that do not need the progress count; the counter starts at 0
            // and is discarded.
            int max = 0;
            makeTreeNodeArray(rootNode, ref list, ref max);
        }
        /// <summary>
        /// Flattens the tree depth-first for serialization and rebuilds IDs: a child's ID is its
        /// parent's ID, "_" and its index, so root "" gives children "0","1" and grandchildren
        /// "0_0","0_1". progressMax counts one per node plus one per contents image.
        /// </summary>
        public static void makeTreeNodeArray(BaseTreeElement rootNode, ref List<BaseTreeElement> list, ref int progressMax)
        {
            string ownerID = rootNode.ID;
            int		index = 0;
            rootNode.childIDList = new string[rootNode.child.Count];

            // Pre-order: a node enters the list before its descendants, so the root lands first,
            // which remakeTreeNodeArray relies on.
            list.Add(rootNode);

            //項目自身と画像ファイルの存在チェックの分
            if (rootNode is ContentsTreeElement)
            {
                progressMax += (1 + (rootNode as ContentsTreeElement).contents.colums.Count);
            }
            else
            {
                progressMax ++;
            }

            foreach (BaseTreeElement child in rootNode.child)
            {
                child.ID = string.IsNullOrEmpty(ownerID) ? index.ToString() : ownerID + "_" + index;
                rootNode.childIDList[index] = child.ID;
                // The root's own ID and parentID are left as the caller set them.
                child.parentID = rootNode.ID;
                makeTreeNodeArray(child, ref list, ref progressMax);
                index++;
            }
        }
        public static BaseTreeElement remakeTreeNodeArray(ref List<BaseTreeElement> list)
        {
            // Takes the first node with a null or empty parentID; in a list from makeTreeNodeArray
            // that is the root. An empty list gives null.
            BaseTreeElement respons = list.Find((BaseTreeElement l)=>{return string.IsNullOrEmpty(l.parentID) == true;});
            foreach (BaseTreeElement node in list)
            {
                // Excluding the node itself matters when the root has an empty ID and an empty
                // parentID: it would otherwise match its own ID and become its own child. Children
                // come back in list order, which is their original index order.
                List<BaseTreeElement> child = list.FindAll((BaseTreeElement c) => { return c.parentID == node.ID && !(c.Equals(node)); });

                if (child != null && child.Count > 0)
                {
                    foreach (var c in child)
                    {
                        node.addChild(c);
                    }
                }
            }
            return respons;
        }
    }

    [DataContractAttribute]
    public class ContentsTreeElement : BaseTreeElement
    {
        [DataMember]
        public Contents contents;
        public ContentsTreeElement(Contents c)
            : base(CONTENTS_TYPE.CONTENTS)
        {
            contents = c;
        }
    }

    [DataContractAttribute]
    public class CategoryTreeElement : BaseTreeElement
    {
        [DataMember]
        public Category category;

        /// <summary>
        /// 保存先の相対パスを返す
        /// </summary>
        public string path
        {
            get
            {
                //zero\sys\test3\test3\

                string resPath = category.dirName;

                // Walks up to the top and prefixes the dirName of each category ancestor with a
                // backslash; other ancestors add nothing. A category "c" under "b" under "a" gives
                // "a\b\c".
                BaseTreeElement	parentElement = parent;
                while (parentElement != null)
                {
                    if (parentElement is CategoryTreeElement)
                    {
                        resPath = (parentElement as CategoryTreeElement).category.dirName + "\\" + resPath;
                    }
                    parentElement = parentElement.parent;
                }
                return resPath;
            }
        }

        public CategoryTreeElement(Category c)
            : base(CONTENTS_TYPE.CATEGORY)
        {
            category = c;
        }
    }
}

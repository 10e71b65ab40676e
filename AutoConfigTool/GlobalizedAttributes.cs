/*
 * Declares attributes that tie classes and properties to resource table and key names, so names,
 * descriptions and categories shown in a property grid can come from resources. The first two
 * attributes only store strings, while the category attribute does its own ResourceManager lookup.
 */
using System;
using System.Text;
using System.Reflection;
using System.Resources;
using System.ComponentModel;


namespace AutoConfigTool  {
    /// <summary>
    /// 属性的特性标记类
    /// 将属性名改为资源
    /// 将属性的描述改为资源
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class GlobalizedPropertyAttribute : Attribute {
        /// <summary>
        /// Name comes from the constructor; Description and Table stay empty unless named in the
        /// attribute usage.
        /// </summary>
        private string resourceName = "";
        private string resourceDescription = "";
        private string resourceTable = "";

        public GlobalizedPropertyAttribute(string name) {
            resourceName = name;
        }

        /// <summary>
        /// 属性的标题
        /// </summary>
        public string Name {
            get { return resourceName; }
            set { resourceName = value; }
        }

        /// <summary>
        /// 属性的描述
        /// </summary>
        public string Description {
            get { return resourceDescription; }
            set { resourceDescription = value; }
        }

        /// <summary>
        /// 属性名字资源
        /// </summary>
        public string Table {
            get { return resourceTable; }
            set { resourceTable = value; }
        }
    }

    /// <summary>
    /// 类的特性标记类，定义一个类使用的资源文件
    /// 这个资源类的属性名使用GlobalizedPropertyAttribute特性来设定资源名
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class GlobalizedObjectAttribute : Attribute {

        private string resourceTable = "";

        public GlobalizedObjectAttribute(string name) {
            resourceTable = name;
        }

        /// <summary>
        /// 定义使用的资源文件名
        /// </summary>
        public string Table {
            get {
                return resourceTable;
            }
        }
    }

    /// <summary>
    /// 属性显示时分类
    /// 此类用的资源时可指定的其它名字
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    internal class GlobalizedCategoryAttribute : CategoryAttribute {
        private string table = "";

        public GlobalizedCategoryAttribute(){
        }

        public GlobalizedCategoryAttribute(string name)
            : base(name) {
        }

        /// <summary>
        /// 资源名
        /// </summary>
        public string TableName {
            get { return table; }
            set { table = value; }
        }

        /// <summary>
        /// CategoryAttribute calls this once, when Category is first read, and keeps the raw key if
        /// null comes back, so TableName must be set before then.
        /// </summary>
        protected override string GetLocalizedString(string value) {
            // The base result is discarded; only the lookup below decides the text.
            base.GetLocalizedString(value);

            // TableName is used as a resource base name in the executing assembly, and a new
            // manager is built on every call.
            ResourceManager rm = new ResourceManager(table, System.Reflection.Assembly.GetExecutingAssembly());

            try {
                // A missing key returns null, leaving the category as the key; a missing resource
                // set throws and is caught below, returning the key.
                return rm.GetString(value);
            } catch (Exception) {
                return value;
            }
        }
    }
}

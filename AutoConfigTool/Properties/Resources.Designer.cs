namespace AutoConfigTool.Properties
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AutoConfigTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找类似 配置完毕 (所有设备）! 的本地化字符串。
        /// </summary>
        internal static string AllDeviceConfigFinish
        {
            get
            {
                return ResourceManager.GetString("AllDeviceConfigFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对时完毕(所有设备） ! 的本地化字符串。
        /// </summary>
        internal static string AllTimingFinish
        {
            get
            {
                return ResourceManager.GetString("AllTimingFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开始升级，禁止突然断电! 的本地化字符串。
        /// </summary>
        internal static string BeginUpgrade
        {
            get
            {
                return ResourceManager.GetString("BeginUpgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配置完毕! 的本地化字符串。
        /// </summary>
        internal static string ConfigFinish
        {
            get
            {
                return ResourceManager.GetString("ConfigFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 写入参数配置。。。 的本地化字符串。
        /// </summary>
        internal static string ConfigNetParam
        {
            get
            {
                return ResourceManager.GetString("ConfigNetParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对时完毕! 的本地化字符串。
        /// </summary>
        internal static string ConfigTime
        {
            get
            {
                return ResourceManager.GetString("ConfigTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前ID: 的本地化字符串。
        /// </summary>
        internal static string CurrentID
        {
            get
            {
                return ResourceManager.GetString("CurrentID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前IP: 的本地化字符串。
        /// </summary>
        internal static string CurrentIP
        {
            get
            {
                return ResourceManager.GetString("CurrentIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 DEVID: 的本地化字符串。
        /// </summary>
        internal static string DEVID
        {
            get
            {
                return ResourceManager.GetString("DEVID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数据下载完成! 的本地化字符串。
        /// </summary>
        internal static string DownloadFinish
        {
            get
            {
                return ResourceManager.GetString("DownloadFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 下载图像设置参数。。。 的本地化字符串。
        /// </summary>
        internal static string DownloadImageParam
        {
            get
            {
                return ResourceManager.GetString("DownloadImageParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 下载数据。。。 的本地化字符串。
        /// </summary>
        internal static string DownUpgradeData
        {
            get
            {
                return ResourceManager.GetString("DownUpgradeData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配置文件不存在! 的本地化字符串。
        /// </summary>
        internal static string FileNotExists
        {
            get
            {
                return ResourceManager.GetString("FileNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 GateWay: 的本地化字符串。
        /// </summary>
        internal static string Gateway
        {
            get
            {
                return ResourceManager.GetString("Gateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 图像质量配置完毕! 的本地化字符串。
        /// </summary>
        internal static string ImageConfigFinish
        {
            get
            {
                return ResourceManager.GetString("ImageConfigFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 IP: 的本地化字符串。
        /// </summary>
        internal static string IP
        {
            get
            {
                return ResourceManager.GetString("IP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络参数配置完毕! 的本地化字符串。
        /// </summary>
        internal static string IPConfigFinish
        {
            get
            {
                return ResourceManager.GetString("IPConfigFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 三秒后自动退出! 的本地化字符串。
        /// </summary>
        internal static string LanguageClose
        {
            get
            {
                return ResourceManager.GetString("LanguageClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Mac:  的本地化字符串。
        /// </summary>
        internal static string MAC
        {
            get
            {
                return ResourceManager.GetString("MAC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Mask: 的本地化字符串。
        /// </summary>
        internal static string MASK
        {
            get
            {
                return ResourceManager.GetString("MASK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 修改失败! 的本地化字符串。
        /// </summary>
        internal static string ModifyFail
        {
            get
            {
                return ResourceManager.GetString("ModifyFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择P2P参数配置文件! 的本地化字符串。
        /// </summary>
        internal static string NOP2P
        {
            get
            {
                return ResourceManager.GetString("NOP2P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 P2P参数 的本地化字符串。
        /// </summary>
        internal static string P2PParam
        {
            get
            {
                return ResourceManager.GetString("P2PParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配置参数 的本地化字符串。
        /// </summary>
        internal static string Param
        {
            get
            {
                return ResourceManager.GetString("Param", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备参数配置完毕! 的本地化字符串。
        /// </summary>
        internal static string ParamConfigFinish
        {
            get
            {
                return ResourceManager.GetString("ParamConfigFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set_Parameter.bin 的本地化字符串。
        /// </summary>
        internal static string ParamFileName
        {
            get
            {
                return ResourceManager.GetString("ParamFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取IPC P2P参数完毕! 的本地化字符串。
        /// </summary>
        internal static string ReadIPCP2P
        {
            get
            {
                return ResourceManager.GetString("ReadIPCP2P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取网络参数 的本地化字符串。
        /// </summary>
        internal static string ReadNetParam
        {
            get
            {
                return ResourceManager.GetString("ReadNetParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取NVR P2P参数完毕! 的本地化字符串。
        /// </summary>
        internal static string ReadNVRP2P
        {
            get
            {
                return ResourceManager.GetString("ReadNVRP2P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请手动重启设备! 的本地化字符串。
        /// </summary>
        internal static string RestartDevice
        {
            get
            {
                return ResourceManager.GetString("RestartDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保存设置成功! 的本地化字符串。
        /// </summary>
        internal static string SaveSuccess
        {
            get
            {
                return ResourceManager.GetString("SaveSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择图像配置文件! 的本地化字符串。
        /// </summary>
        internal static string SelectImageConfig
        {
            get
            {
                return ResourceManager.GetString("SelectImageConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择参数配置文件... 的本地化字符串。
        /// </summary>
        internal static string SelectParamConfig
        {
            get
            {
                return ResourceManager.GetString("SelectParamConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择图片尺寸! 的本地化字符串。
        /// </summary>
        internal static string SelectPictureSize
        {
            get
            {
                return ResourceManager.GetString("SelectPictureSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择升级文件! 的本地化字符串。
        /// </summary>
        internal static string SelectUpdateFile
        {
            get
            {
                return ResourceManager.GetString("SelectUpdateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择升级文件！ 的本地化字符串。
        /// </summary>
        internal static string SelectUpgradeFile
        {
            get
            {
                return ResourceManager.GetString("SelectUpgradeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置为自动获取IP 的本地化字符串。
        /// </summary>
        internal static string SetAutoIP
        {
            get
            {
                return ResourceManager.GetString("SetAutoIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 初始参数配置 的本地化字符串。
        /// </summary>
        internal static string SetBaseParam
        {
            get
            {
                return ResourceManager.GetString("SetBaseParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配置网络参数 的本地化字符串。
        /// </summary>
        internal static string SetNetParam
        {
            get
            {
                return ResourceManager.GetString("SetNetParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 SET_NET_PARAM_DEV_ID 的本地化字符串。
        /// </summary>
        internal static string SetNetParamIDCmd
        {
            get
            {
                return ResourceManager.GetString("SetNetParamIDCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 SET_PARAM_DEV_ID 的本地化字符串。
        /// </summary>
        internal static string SetParamIDCmd
        {
            get
            {
                return ResourceManager.GetString("SetParamIDCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置RandomID 的本地化字符串。
        /// </summary>
        internal static string SetRandomID
        {
            get
            {
                return ResourceManager.GetString("SetRandomID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 SN: 的本地化字符串。
        /// </summary>
        internal static string SN
        {
            get
            {
                return ResourceManager.GetString("SN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 软件版本: 的本地化字符串。
        /// </summary>
        internal static string SoftVersion
        {
            get
            {
                return ResourceManager.GetString("SoftVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开始配置图像质量。。。 的本地化字符串。
        /// </summary>
        internal static string StartConfigImage
        {
            get
            {
                return ResourceManager.GetString("StartConfigImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 启动升级 的本地化字符串。
        /// </summary>
        internal static string StartUpdateFile
        {
            get
            {
                return ResourceManager.GetString("StartUpdateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态 的本地化字符串。
        /// </summary>
        internal static string Status
        {
            get
            {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请关闭Tftp服务器! 的本地化字符串。
        /// </summary>
        internal static string StopTFTP
        {
            get
            {
                return ResourceManager.GetString("StopTFTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开始对时。。。 的本地化字符串。
        /// </summary>
        internal static string Synchronizationtime
        {
            get
            {
                return ResourceManager.GetString("Synchronizationtime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 SystemParam 的本地化字符串。
        /// </summary>
        internal static string SystemParam
        {
            get
            {
                return ResourceManager.GetString("SystemParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标定工具 的本地化字符串。
        /// </summary>
        internal static string Title
        {
            get
            {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 修改IP失败! 的本地化字符串。
        /// </summary>
        internal static string UpdateFail
        {
            get
            {
                return ResourceManager.GetString("UpdateFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 升级失败! 的本地化字符串。
        /// </summary>
        internal static string UpgradeFailure
        {
            get
            {
                return ResourceManager.GetString("UpgradeFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 升级完毕! 的本地化字符串。
        /// </summary>
        internal static string UpgradeFinish
        {
            get
            {
                return ResourceManager.GetString("UpgradeFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 升级完毕，请记录设备ID(重启有变化!) 的本地化字符串。
        /// </summary>
        internal static string UpgradeFinishID
        {
            get
            {
                return ResourceManager.GetString("UpgradeFinishID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 等待设备重启。。。 的本地化字符串。
        /// </summary>
        internal static string WaitRestart
        {
            get
            {
                return ResourceManager.GetString("WaitRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 写入IPC参数配置。。。 的本地化字符串。
        /// </summary>
        internal static string WriteIPCParam
        {
            get
            {
                return ResourceManager.GetString("WriteIPCParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 写入NVR拓展属性。。。 的本地化字符串。
        /// </summary>
        internal static string WriteNVRExtParam
        {
            get
            {
                return ResourceManager.GetString("WriteNVRExtParam", resourceCulture);
            }
        }
    }
}

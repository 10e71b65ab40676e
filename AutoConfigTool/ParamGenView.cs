/*
 * A docking form that edits a ConfigParam in a property grid, generates a list of device parameter
 * rows from it, and exports those rows to Excel. On load the parameters are restored from
 * param.xml if that file exists. Each Generate click re-seeds the ID, IP and MAC generator models
 * from the current parameters, fills a bound list with the requested number of rows, and writes
 * the parameters back to param.xml. Save writes the grid's contents to a workbook at a user-chosen
 * path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Tellazo.Common;
using Tellazo.Office;
using Model = LordeTro.Model;
using AutoConfigTool.Properties;
using System.IO;
using System.Xml.Serialization;

namespace AutoConfigTool
{
    public partial class ParamGenView : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// One generated row, bound to the grid through the BindingList below.
        /// </summary>
        private class ParamItem
        {
            public int SN{get;set;}
            public string DevID{get;set;}
            public string P2PParam{get;set;}
            public string IP { get; set; }
            public string Mask { get; set; }
            public string GateWay { get; set; }
            public string MAC{get;set;}
        }

        private ConfigParam _param = new ConfigParam();
        // A BindingList tells the grid when a new click clears and refills it.
        BindingList<ParamItem> _params = new BindingList<ParamItem>();

        /// <summary>
        /// These models are stateful: each NextID or NextVal call advances them, which is why every
        /// Generate click re-seeds them before its loop.
        /// </summary>
        private Model.DevIDModel _idModel = new Model.DevIDModel();
        private Model.MacModel _macModel = new Model.MacModel();
        private Model.IPModel _ipModel = new Model.IPModel();

        public ParamGenView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The property grid is bound only after deserializing, because deserializing replaces the
        /// default _param object.
        /// </summary>
        private void ParamGenView_Load(object sender, EventArgs e)
        {
            XmlSerializer xs = new XmlSerializer(typeof(ConfigParam));
            string path = "param.xml";
            if (File.Exists(path))
            {
                using (StreamReader sr = new StreamReader("param.xml"))
                {
                    _param = (ConfigParam)xs.Deserialize(sr);
                }
            }
            this.propertyGridParam.SelectedObject = _param;
            ControlExtend.SetGridViewAttribute(this.dataGridView);
            setGridColumns(this.dataGridView);
        }

        /// <summary>
        /// Each row holds a column key, its header text from the resources and a width; existing
        /// columns are cleared first so reloading does not duplicate them.
        /// </summary>
        private void setGridColumns(DataGridView view)
        {
            string[,] columns = new string[,]
            {
                {"SN",Resources.SN,"60",""},
                {"DevID",Resources.DEVID,"220",""},
                {"IP",Resources.IP,"100",""},
                {"Mask",Resources.MASK,"100",""},
                {"Gateway",Resources.Gateway,"100",""},
                {"MAC",Resources.MAC,"120",""},
                {"P2PParam",Resources.P2PParam,"560",""},
                {"ConfigTime",Resources.ConfigTime,"120","" }
            };
            view.Columns.Clear();
            ControlExtend.SetGridViewColumns(view, columns);
        }


        private void buttonGen_Click(object sender, EventArgs e)
        {
            int maxCount;
            // A count that is not a number generates nothing.
            if (!int.TryParse(this.textBoxCount.Text, out maxCount)) return;

            // The configured ID's position in the vendor table marks where P2P credentials start
            // being handed out, one per row; if it is not found, iSelect stays -1.
            string[] ids = Model.P2PVendor.IDs.Keys.ToArray();
            int iSelect = -1;
            for (int i = 0; i < ids.Count(); i++)
            {
                if (ids[i] == _param.ID)
                {
                    iSelect = i;
                    break;
                }
            }

            _params.Clear();

            _idModel.SN = _param.start_sn;
            _idModel.Vendor = _param.vendor;
            _idModel.SNLength = _param.SNLength;

            _ipModel.SetBegin(_param.IPBegin);
            _ipModel.SetEnd(_param.IPEnd);
            _macModel.Mac = _param.MAC;

            // For example, a match at index 3 in a five-key table with a count of 4 gives rows 1
            // and 2 the keys at indexes 3 and 4. Rows 3 and 4 keep the bare P2P_TRAN{} value.
            for (int i = 0; i < maxCount; i++)
            {
                ParamItem item = new ParamItem();
                // SN is the 1-based row number, separate from the start_sn that seeds the device
                // ID.
                item.SN = i + 1;
                item.IP = _ipModel.NextVal();
                item.Mask = _param.Mask;
                item.GateWay = _param.GateWay;
                item.DevID = _idModel.NextID();
                item.MAC = _macModel.NextVal();
                item.P2PParam = "P2P_TRAN{}";
                if (iSelect >= 0 && iSelect < ids.Count())
                {
                    string id = ids[iSelect++];
                    string pwd = Model.P2PVendor.IDs[id];
                    // Doubled braces produce literal braces, so tran T, id A and password B give
                    // P2P_TRAN{T}P2P_ID{A}P2P_PWD{B}, followed by the server and extra-info
                    // fields.
                    item.P2PParam = string.Format("P2P_TRAN{{{0}}}P2P_ID{{{1}}}P2P_PWD{{{2}}}P2P_SERVER{{{3}}}P2P_EXTINFO{{{4}}}", _param.GetTranName(), id, pwd, _param.Server, _param.ExtInfo);
                }
                _params.Add(item);
            }
            dataGridView.DataSource = _params;
            dataGridView.Refresh();

            // Saving here lets the next load restore these parameters. A write failure is
            // swallowed, so the generated rows stay on screen.
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(ConfigParam));
                using (StreamWriter sw = new StreamWriter("param.xml"))
                {
                    xs.Serialize(sw, _param);
                }
            }
            catch (Exception)
            {

            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The suggested name fills the ParamFileName format with the vendor and today's date
            // as yyyyMMdd.
            this.saveFileDialog.FileName = string.Format(Resources.ParamFileName, _param.vendor, DateTime.Now.ToString("yyyyMMdd"));
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                Excel excel = new Excel();
                // Exports the rows currently shown in the grid under the Param sheet name.
                excel.AddSheet(Resources.Param, this.dataGridView);
                excel.Save(this.saveFileDialog.FileName);
                MessageBox.Show(saveFileDialog.FileName + Resources.SaveSuccess);
            }
        }
    }
}

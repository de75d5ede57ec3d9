/*
 * Recipe setup screen: lists every recipe row in a grid, checks each edit against its recipe
 * group's limits, and saves edits through sql.Recipe. It also copies, adds, deletes, checks and
 * exports whole recipe IDs. Init rebuilds the grid list and both group combo boxes; it runs on
 * load, each time the form becomes visible, and after a copy, add or delete. When the PLC signals
 * a recipe change, only the Value of the rows for that recipe ID is refreshed in place. The two
 * offsets are read in OnLoad and passed to every IsRcpCheck call.
 */
using Desmear.Fw.MODEL;
using Floware.LINQ;
using Floware.PLC.Model;
using Floware.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraPrinting;
using Desmear.Schedule.Logic.PLC;

namespace Desmear.Schedule.Forms.Setting {
  public partial class FormProc : FormContentBase {

    /// <summary>
    /// Defaults only; OnLoad overwrites both from sql.ISchedule. RowUpdated and btnJudge_Click pass
    /// them to IsRcpCheck.
    /// </summary>
    int RCP_MIN_OFFSET = 5;
    int RCP_MAX_OFFSET = 5;

    public FormProc() : base() {
      InitializeComponent();
    }
    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);

      Init();

      // Forces the grid to finish initializing so that Columns and RepositoryItems exist before an
      // editor is attached below.
      gc.ForceInitialize();
      var ri = new RepositoryItemComboBox();
      ri.Items.AddRange(sql.Tank.All.Select(x=>x.ID).ToArray());
      gc.RepositoryItems.Add(ri);
      // Index 2 is positional and follows the designer's Columns.AddRange order, so reordering
      // that list moves this tank-ID dropdown to another column.
      gridView1.Columns[2].ColumnEdit = ri;

      RCP_MIN_OFFSET = sql.ISchedule.RCP_MIN_OFFSET;
      RCP_MAX_OFFSET = sql.ISchedule.RCP_MAX_OFFSET;
    }

    private void FormProc_Shown(object sender, EventArgs e) {
    }
    /// <summary>
    /// Reloads from the database each time the form is shown again, so edits made elsewhere appear;
    /// hiding the form does nothing.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e) {
      base.OnVisibleChanged(e);
      if (!Visible) return;
      Init();
    }
    protected override void _OnBitChgd(BitBlock block) {
      base._OnBitChgd(block);
      if (!Visible) return;

      // Acts only on the rising state of the recipe-change bit, and only while the form is
      // visible; the recipe ID read from the PLC word is trimmed and upper-cased before lookup.
      if ((block.Name == WR_BIT.SCH_RECIPE_CHANGE_OK.ToString() && block.IsBitOn)) {
        string rcpID = plc.ReadWord(WR_WORD.EQP_INPUT_RECIPE.ToString()).TrimValue.ToUpper();
        DlgUtils.Invoke<string>(RefreshChgdRecipe, rcpID);
      }
    }
    /// <summary>
    /// Updates only the Value of rows whose ID matches a stored row of the changed recipe; other
    /// rows and other fields are left as shown. A missing binding list or an empty ID falls back to
    /// a full Init. Example: shown Value 20, stored Value 22 gives the shown row 22, and ResetItem
    /// repaints just that row.
    /// </summary>
    private void RefreshChgdRecipe(string rcpID) {
      try {

        var rows = gc.DataSource as BindingList<Recipe>;
        if (rows == null || rcpID.FwEmpty()) {
          this.Init();
          return;
        }

        // ToDictionary throws on a duplicate ID; the catch below only logs it, and the grid is
        // left unchanged.
        var storedById = sql.Recipe.ListByID(rcpID).ToDictionary(x => x.ID);

        for (int i = 0; i < rows.Count; i++) {

          var shownRow = rows[i];
          Recipe storedRow;
          if (!storedById.TryGetValue(shownRow.ID, out storedRow)) continue;

          if (shownRow.Value == storedRow.Value) continue;

          shownRow.Value = storedRow.Value;
          rows.ResetItem(i);
        }
      } catch (Exception err) {
        FormEvent.logger.E(err);
      }
    }
    private void Init() {
      try {
        // BeginUpdate pairs with EndUpdate in finally, so grid drawing resumes even when loading
        // fails.
        gc.BeginUpdate();
        var li = sql.Recipe.All;
        var dicGrp = sql.RecipeGroup.All.FwGroupList<RecipeGroup, string>(x => x.GroupID);

        if (gc.DataSource != null) {
          var cli = gc.DataSource as BindingList<Recipe>;
          cli.Clear();
          cli = null;
        }

        var bind = new BindingList<Recipe>();
        li.FwEach(x => {

          // Limit is display text built from the matching group entry. Example: LimitMin 10 and
          // LimitMax 30 give "10~30". Rows with no matching entry keep whatever Limit they already
          // had.
          var rcpGrp = dicGrp[x.GroupID].FirstOrDefault(z => z.RcpName == x.RcpName);
          if (rcpGrp != null) {
            x.Limit = string.Format("{0}~{1}", rcpGrp.LimitMin, rcpGrp.LimitMax);
          }
          bind.Add(x);
        });
        gc.DataSource = bind;

        var liGrp = sql.RecipeGroup.All;
        cboToGroup.Items.Clear();
        cboToGroup.Items.AddRange(
          liGrp.FwGroupKey<RecipeGroup, string>(x => x.GroupID).OrderBy(x => x).ToArray()
          );

        cboGroup.Items.Clear();
        cboGroup.Items.AddRange(
          liGrp.FwGroupKey<RecipeGroup, string>(x => x.GroupID).OrderBy(x => x).ToArray()
          );

        // Items.Clear resets the selection to -1, so setting index 0 always raises
        // SelectedIndexChanged, which refills cboRecipe for the first group.
        if (cboGroup.Items.Count > 0) {
          cboGroup.SelectedIndex = 0;
        }
      } catch (Exception e) {
        FormEvent.logger.E(e);
      } finally {
        gc.EndUpdate();
      }
    }
    /// <summary>
    /// Replaces the grid's own Remove action. After confirmation the row is deleted by ID in the
    /// database and the grid is rebuilt. Handled = true stops the grid from also removing the row
    /// itself.
    /// </summary>
    private void gc_EmbeddedNavigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e) {
      if (e.Button.ButtonType == NavigatorButtonType.Remove) {
        var rowHandle = gridView1.FocusedRowHandle;
        object id = gridView1.GetRowCellValue(rowHandle, "ID");
        object rcpid = gridView1.GetRowCellValue(rowHandle, "RcpID");
        object rcpname = gridView1.GetRowCellValue(rowHandle, "RcpName");
        var ret = MessageBox.Show(FwString.FwFormat("ID={0} RcpID={1} Name={2} Delete?", id, rcpid, rcpname),"Information",MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if(ret == DialogResult.No) {
          e.Handled = true;
          return;
        }
        sql.Recipe.DelK(id);
        Init();
        e.Handled = true;
      }
    }
    /// <summary>
    /// Saves the edited row as soon as the grid commits it; oldRow is read first so the log shows
    /// the state before the save. A Value or Bounds of 0 skips the recipe check. Otherwise a failed
    /// IsRcpCheck only shows its message, and the row stays saved.
    /// </summary>
    private void gridView1_RowUpdated(object sender, RowObjectEventArgs e) {
      try {

        var newRow = (Recipe)e.Row;
        var oldRow = sql.Recipe[newRow.ID];

        if (newRow.Value == 0) {
          sql.Recipe.chgdValue(newRow);
          FormEvent.logger.I("Before RcpName : {0}", oldRow);
          FormEvent.logger.I("After  RcpName : {0}", newRow);
          return;
        }

        if (e.RowHandle >= 0 && newRow != null) {
          sql.Recipe.chgdValue(newRow);
          FormEvent.logger.I("Before RcpName : {0}", oldRow);
          FormEvent.logger.I("After  RcpName : {0}", newRow);
          if (newRow.Bounds == 0)
            return;

          string txt = string.Empty;
          if (!sql.Recipe.IsRcpCheck(newRow.RcpID, RCP_MIN_OFFSET, RCP_MAX_OFFSET, ref txt))
            MessageBox.Show(txt);
        }
      } catch (Exception err) {
        FormEvent.logger.E(err);
      }
    }
    /// <summary>
    /// Rules, applied in order: a Value of 0 is allowed only with a Range (Bounds) of 0, and it
    /// skips every other check. A nonzero Range needs LowValue &gt;= LimitMin and HighValue &lt;=
    /// LimitMax. Value must lie within LimitMin~LimitMax. Each MTO offset must pass
    /// mtoValueOverCheck. Example: with limits 10~30, a Value of 35 is rejected.
    /// </summary>
    private void gridView1_ValidateRow(object sender, ValidateRowEventArgs e) {
      var newRow = (Recipe)e.Row;

      try {
        var boundsZero = newRow.Bounds == 0;
        if(newRow.Value == 0) {
          if (newRow.Bounds > 0) {
            e.Valid = false;
            e.ErrorText = "Value를 0으로 설정할때는 Range 값도 0이여야 합니다.";
          }
          return;
        }
        if (e.RowHandle >= 0 && newRow != null) {
          var limitRow = sql.RecipeGroup.GetN(x=> x.GroupID == newRow.GroupID && x.RcpName == newRow.RcpName);
          if (!boundsZero) {
            if (newRow.LowValue   < limitRow.LimitMin) {
              var txtLowVal = FwString.FwFormat("Recipe의 LowValue(Value - Range)는 {0} 보다 커야 합니다.", limitRow.LimitMin);

              e.Valid = false;
              e.ErrorText = txtLowVal;
              return;
            }
            if (newRow.HighValue   > limitRow.LimitMax) {
              var txtHighVal = FwString.FwFormat("Recipe의 HighValue(Value + Range)는 {0} 보다 작아야합니다 합니다.", limitRow.LimitMax);

              e.Valid = false;
              e.ErrorText = txtHighVal;
              return;
            }
          }
          if (limitRow.LimitMin > newRow.Value || limitRow.LimitMax < newRow.Value) {
            var txtVal = FwString.FwFormat("Recipe의 Value는 {0}~{1} 범위만 가능 합니다. : {2}", limitRow.LimitMin, limitRow.LimitMax, newRow.Value);

            e.Valid = false;
            e.ErrorText = txtVal;
            return;
          }
        }
        var txt = string.Empty;
        if (!mtoValueOverCheck(newRow, out txt)) {
          e.Valid = false;
          e.ErrorText = txt;
          return;
        }

      } finally {
        if (!e.Valid && e.RowHandle != GridControl.NewItemRowHandle) {
          newRow = sql.Recipe[newRow.ID];
        }
      }
    }
    /// <summary>
    /// Upper bounds are tested first for MTO1, MTO2 and MTO3, then lower bounds, and the first
    /// failure's message is returned. Example: with Value 20 and LimitMax 30, an Mto1 of 12 gives
    /// 32 &gt; 30 and fails on MTO1; an Mto2 of -25 gives -5 &lt; 0.
    /// </summary>
    private bool mtoValueOverCheck(Recipe row, out string txt) {

      var limitRow = sql.RecipeGroup.GetN(x => x.GroupID == row.GroupID && x.RcpName == row.RcpName);
      if (row.Mto1 + row.Value > limitRow.LimitMax) {

        txt = "MTO1의 Value가 Limit를 초과해서는 안됩니다.(Value+MTO1)";
        return false;

      } else if (row.Mto2 + row.Value > limitRow.LimitMax) {

        txt = "MTO2의 Value가 Limit를 초과해서는 안됩니다.(Value+MTO2)";
        return false;

      } else if (row.Mto3 + row.Value > limitRow.LimitMax) {

        txt = "MTO3의 Value가 Limit를 초과해서는 안됩니다.(Value+MTO3)";
        return false;
      } else if (row.Mto1 + row.Value < 0) {

        txt = "MTO1의 Value가 0이하 불가능 합니다.(Value+MTO1)";
        return false;

      } else if (row.Mto2 + row.Value < 0) {

        txt = "MTO2의 Value가 0이하 불가능 합니다.(Value+MTO2)";
        return false;

      } else if (row.Mto3 + row.Value < 0) {

        txt = "MTO3의 Value가 0이하 불가능 합니다.(Value+MTO3)";
        return false;
      } else {
        txt = string.Empty;
        return true;
      }
    }
    /// <summary>
    /// Applies to every editable cell: a null or empty editor value blocks leaving the editor.
    /// </summary>
    private void gridView1_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e) {

      if (e.Value == null || e.Value.ToString().FwEmpty()) {
        e.ErrorText = "Empty not allow";
        e.Valid = false;
      }

    }
    /// <summary>
    /// Checks run in order: source group, source recipe, target group, new name, then duplicate ID.
    /// The new ID is trimmed and upper-cased before the duplicate test. Every row stored under the
    /// source recipe ID is re-keyed with the new RcpID, the target GroupID and a fresh GUID, then
    /// inserted as a batch.
    /// </summary>
    private void btnCopy_Click(object sender, EventArgs e) {

      string newRcp = txtToRecipe.Text.Trim().ToUpper();
      if (cboGroup.SelectedIndex < 0) {
        MessageBox.Show("복사할 Group을 선택하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      if (cboRecipe.SelectedIndex < 0) {
        MessageBox.Show("복사할 Recipe을 선택하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      if (cboToGroup.Text.FwEmpty()) {
        MessageBox.Show("생성 Group을 선택하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      if (newRcp.FwEmpty()) {
        MessageBox.Show("생성 Recipe을 입력하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      if (sql.Recipe.HasN(x=> x.RcpID.Equals(newRcp))) {
        MessageBox.Show("똑같은 Recipe가 존재합니다", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      var ret = MessageBox.Show(FwString.FwFormat("{0}->{1} 생성할까요?", cboRecipe.Text, newRcp), "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

      if (ret == DialogResult.No) return;

      var fromLi = sql.Recipe.ListByID(cboRecipe.Text);

      fromLi.FwEach(x => {
        x.RcpID = newRcp;
        x.GroupID = cboToGroup.Text;
        x.ID = Guid.NewGuid().ToString();
      });
      sql.Recipe.AddList(fromLi);
      Init();
    }
    /// <summary>
    /// Deletes every stored row whose RcpID equals the selected text, whatever its group.
    /// </summary>
    private void btnDel_Click(object sender, EventArgs e) {

      if (cboRecipe.SelectedIndex < 0) {
        MessageBox.Show("삭제할 Recipe을 선택하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      var ret = MessageBox.Show(FwString.FwFormat("{0} 정말 삭제 할까요?", cboRecipe.Text), "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

      if (ret == DialogResult.No) return;

      sql.Recipe.DelN(x=> x.RcpID == cboRecipe.Text);
      Init();
    }

    /// <summary>
    /// Shows the text that IsRcpCheck fills in when it fails, or an "available" message when the
    /// recipe passes.
    /// </summary>
    private void btnJudge_Click(object sender, EventArgs e) {
      if (cboRecipe.SelectedIndex < 0) {
        MessageBox.Show("검증할 Recipe를 선택하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      string rcpId = cboRecipe.Text;
      string txt = string.Empty;

      var li = sql.Recipe.ListUsedByID(rcpId);

      if (!string.IsNullOrEmpty(txt.Trim())) {
        
        MessageBox.Show(txt);

      } else if (sql.Recipe.IsRcpCheck(rcpId, RCP_MIN_OFFSET, RCP_MAX_OFFSET, ref txt)) {

        MessageBox.Show(FwString.FwFormat("RCP : {0} 사용 가능합니다.", rcpId));

      } else {
        MessageBox.Show(txt);
      }

    }
    /// <summary>
    /// Every cell starts green-yellow. A row whose displayed RcpName contains any of the keys,
    /// matched case-sensitively as a substring, reverts to the default color. For example, "RINSE2"
    /// reverts.
    /// </summary>
    private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e) {

      GridView View = sender as GridView;

      var failkeys = new string[] { "RINSE", "LOADER", "UNLOADER", "STAGE" };

      e.Appearance.BackColor = Color.GreenYellow;

      failkeys.FwEach(x => {
        if (View.GetRowCellDisplayText(e.RowHandle, View.Columns["RcpName"]).Contains(x)) {
          e.Appearance.BackColor = Color.Empty;
        }
      });
    }
    private void gridView1_EditFormPrepared(object sender, EditFormPreparedEventArgs e) {
      // RcpID can be edited only on the new-item row; existing rows keep their recipe ID.
      if (e.RowHandle == GridControl.NewItemRowHandle) {
        e.BindableControls["RcpID"].Enabled = true;
      } else {
        e.BindableControls["RcpID"].Enabled = false;
      }
    }

    private void gridView1_InvalidRowException(object sender, InvalidRowExceptionEventArgs e) {
      // An invalid row raises an exception instead of the grid's default correction prompt.
      e.ExceptionMode = ExceptionMode.ThrowException;
    }

    /// <summary>
    /// Fills cboRecipe with the sorted recipe IDs found in the selected group.
    /// </summary>
    private void cboGroup_SelectedIndexChanged(object sender, EventArgs e) {
      if (cboGroup.Text.FwEmpty())
        return;
      var liRcp = sql.Recipe.All.Where(x=> x.GroupID == cboGroup.Text);
      cboRecipe.Items.Clear();
      cboRecipe.Items.AddRange(
        liRcp.FwGroupKey<Recipe, string>(x => x.RcpID).OrderBy(x => x).ToArray()
        );
    }

    /// <summary>
    /// Builds one new recipe row for each parameter entry of the target group. Each row starts at
    /// the midpoint of its limits with a Range of 5. Example: LimitMin 10 and LimitMax 30 give a
    /// Value of 10 + 20 / 2 = 20.
    /// </summary>
    private void btnAdd_Click(object sender, EventArgs e) {
      string newRcp = txtToRecipe.Text.Trim().ToUpper();

      if (cboToGroup.Text.FwEmpty()) {
        MessageBox.Show("생성 Group을 선택하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      if (newRcp.FwEmpty()) {
        MessageBox.Show("생성 Recipe을 입력하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      if (sql.Recipe.HasN(x => x.RcpID.Equals(newRcp))) {
        MessageBox.Show("똑같은 Recipe가 존재합니다", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      var ret = MessageBox.Show(FwString.FwFormat("{0} 생성할까요?", newRcp), "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      
      if (ret == DialogResult.No) return;

      var toLi = sql.RecipeGroup.ListByGID(cboToGroup.Text);
      List<Recipe> newRcps = new List<Recipe>();

      toLi.FwEach(x => {
        var rcp = new Recipe {
          ID = Guid.NewGuid().ToString(),
          GroupID = cboToGroup.Text,
          RcpID = newRcp,
          RcpName = x.RcpName,
          TankGroup = x.TankGroup,
          SeqNo = x.SeqNo,
          Value = x.LimitMin + (x.LimitMax - x.LimitMin) / 2,
          Bounds = 5
        };
        newRcps.Add(rcp);
      });
      sql.Recipe.AddList(newRcps);
      Init();
    }

    private void btnExport_Click(object sender, EventArgs e) {
      // The default file name carries a timestamp to the second, so repeated exports do not
      // overwrite each other.
      var defaultName = FwString.FwFormat("rcp{0}.xlsx", DateTime.Now.ToString("yyyyMMddHHmmss"));
      using var sfd = new SaveFileDialog();
      sfd.Filter = "XLSX|*.xlsx";
      sfd.Title = "Save an Excel File";
      sfd.FileName = defaultName;
      var result = sfd.ShowDialog();
      if (result != DialogResult.OK) return;
      if (sfd.FileName.FwEmpty()) return;
      XlsxExportOptions options = new XlsxExportOptions();
      // Text mode writes cells as their displayed text rather than typed values.
      options.TextExportMode = TextExportMode.Text;
      gridView1.ExportToXlsx(sfd.FileName, options);
    }
  }
}

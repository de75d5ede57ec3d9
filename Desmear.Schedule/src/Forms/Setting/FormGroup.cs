/*
 * Edits recipe groups, which are rows of LimitMin and LimitMax per recipe name under a GroupID, in
 * a grid that is grouped by GroupID and sorted by SeqNo. Init reloads every group row from
 * sql.RecipeGroup into a new BindingList and refills the source-group combo box. It runs on load,
 * each time the form becomes visible, and after each copy, delete, create or failed save. A grid
 * edit passes ValidatingEditor for each cell and then ValidateRow for the row, and RowUpdated
 * stores it through chgdValue. The buttons copy a group under a new ID, delete a group no recipe
 * uses, create a group with one row per tank, and list the recipes whose values fall outside a
 * group's limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using Floware.LINQ;
using DevExpress.XtraGrid;
using System.ComponentModel;
using Desmear.Fw.MODEL;

namespace Desmear.Schedule.Forms.Setting
{
    public partial class FormGroup : FormContentBase
    {
        public FormGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Init runs before ForceInitialize, so the grid is bound and its columns exist before the
        /// tank combo editor is attached to one of them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Init();
            gc.ForceInitialize();
            // The editor's items are the tank IDs read once at load, so tanks added later appear
            // only after the form is created again.
            var repos = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            repos.Items.AddRange(sql.Tank.All.Select(x => x.ID).ToArray());
            gc.RepositoryItems.Add(repos);

            // Columns[2] is the third column in the designer's AddRange order, the ParamName
            // column bound to RcpName, so recipe names are picked from tank IDs; changing that
            // order moves this editor to a different column.
            gridView1.Columns[2].ColumnEdit = repos;
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Hiding the form returns early, so the reload happens only when the form is shown.
            if(Visible == false)
                return;
            Init();
        }

        #region Init() : 초기화

        void Init ()
        {
            try
            {
                // BeginUpdate here and EndUpdate in finally keep the grid from redrawing while its
                // data source is swapped, even when loading throws.
                gc.BeginUpdate();
                if (gc.DataSource != null)
                {
                    var bind = gc.DataSource as BindingList<RecipeGroup>;
                    bind.Clear();
                    bind = null;
                }

                // The same list feeds both the grid rows and the combo items, so the two agree
                // after each reload.
                var list = sql.RecipeGroup.All;
                BindingList<RecipeGroup> newBind = new BindingList<RecipeGroup>();
                list.FwEach(x=>newBind.Add(x));
                gc.DataSource = newBind;

                cboRecipeGroup.Items.Clear();
                // The combo gets the GroupID keys of the loaded rows, sorted ascending; copy,
                // delete and verify all read the selected text.
                cboRecipeGroup.Items.AddRange(list
                    .FwGroupKey(x => x.GroupID)
                    .OrderBy(x => x).ToArray());
            }
            catch (Exception ex)
            {
                FormEvent.logger.E(ex);
            }
            finally
            {
                gc.EndUpdate();
            }
        }
        #endregion

        #region gridView1_RowUpdated() : 저장
        private void gridView1_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            try
            {
                var newValue = e.Row as RecipeGroup;
                // The stored row is read before chgdValue writes the edit, so the two log lines
                // show the value before and after the save.
                var curValue = sql.RecipeGroup[newValue.ID];

                sql.RecipeGroup.chgdValue(newValue);

                FormEvent.logger.I("Before RcpName : {0}", curValue);
                FormEvent.logger.I("After  RcpName : {0}", newValue);
            }
            catch (Exception ex)
            {
                FormEvent.logger.E(ex);
                // The row was not saved: the user is told and the grid shows the stored rows again.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Init();
            }
        }
        #endregion

        #region gridView1_ValidateRow() : Recipe 값 검증 : Tank 수량, TankNo, Group 
        /// <summary>
        /// Checks run in a fixed order: existing recipes against the new limits first, then empty
        /// names, then the limit ranges. The first failure sets Valid to false with its text and
        /// returns.
        /// </summary>
        private void gridView1_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            var newRow = e.Row as RecipeGroup;
            // These are the recipes already built on this row's group; only those with the same
            // RcpName are compared below.
            var findGroup = sql.Recipe.All.Where(x => x.GroupID.Equals(newRow.GroupID)).ToList();
            try
            {
                /* Group으로 이미 생성된 Recipe 값 검증 */
                if (findGroup.Count > 0)
                {
                    List<Recipe> overLimit = new List<Recipe>();
                    findGroup.FwEach(x =>
                    {
                        if (x.RcpName.Equals(newRow.RcpName))
                        {
                            // Returning here skips only this recipe, because a Value of 0 exempts
                            // it from the limit check.
                            if (x.Value == 0) return;

                            // A recipe fails if its LowValue is below the new LimitMin or its
                            // HighValue is above LimitMax; for example, LowValue 5 with LimitMin
                            // 10 is flagged.
                            if (x.LowValue < newRow.LimitMin) overLimit.Add(x);
                            else if (x.HighValue > newRow.LimitMax) overLimit.Add(x);
                        }
                    });

                    if (overLimit.Count != 0)
                    {
                        e.Valid = false;
                        // The failing recipes' RcpIDs are joined with commas so the error text
                        // names every one of them.
                        string rcpId = overLimit.FwLog(x => x.RcpID, ",");
                        e.ErrorText = $"해당 Recipe Data를 확인해주세요. Limit 제한 {rcpId}";
                        return;
                    }
                }

                /* Empty 값 검사 */
                if (newRow.RcpName.FwEmpty() || newRow.GroupID.FwEmpty())
                {
                    e.Valid = false;
                    e.ErrorText = $"RcpName or RcpGroupID is null";
                    return;
                }

                /* LimitMin 과 LimitMax 검사 */
                if (newRow.LimitMin < 0)
                {
                    string err = $"LimitMin 는 0보다 작을수 없습니다. Min:{newRow.LimitMin} Max={newRow.LimitMax}";
                    e.Valid = false;
                    e.ErrorText = err;
                    return;
                }

                // The bound is inclusive: a LimitMax of 600000 passes and 600001 is rejected.
                if (newRow.LimitMax > 600000)
                {
                    string err = $"LimitMax 는 600000 이상 설정 불가능 합니다. Min:{newRow.LimitMin} Max={newRow.LimitMax}";
                    e.Valid = false;
                    e.ErrorText = err;
                    return;
                }

                // Equal limits pass; only a LimitMax below LimitMin is rejected.
                if (newRow.LimitMax < newRow.LimitMin)
                {
                    string err = $"LimitMax 보다 커야 합니다 Min:{newRow.LimitMin} Max={newRow.LimitMax}";
                    e.Valid = false;
                    e.ErrorText = err;
                    return;
                }
                /* TankNo 값 검사 */
                newRow.TankGroup = sql.Tank[newRow.RcpName].GroupNo;
            }
            finally
            {
                if (!e.Valid && e.RowHandle != GridControl.NewItemRowHandle)
                {
                    newRow = sql.RecipeGroup[newRow.ID];
                }
            }
        }
        #endregion

        #region gridView1_ValidatingEditor() : 값 변경
        private void gridView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                // An empty or null cell value is refused before row validation runs. Any exception
                // here is only logged, which leaves the edit's validity unchanged.
                if (e.Value == null || e.Value.ToString().FwEmpty())
                {
                    e.ErrorText = "Empty not allow";
                    e.Valid = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                FormEvent.logger.E(ex);
            }
        }
        #endregion

        #region btnCopy_Click() : 복사
        private void btnCopy_Click(object sender, EventArgs e)
        {
            // The target name is trimmed and uppercased, so the duplicate check below compares the
            // uppercased form.
            string groupName = txtToRecipeGroup.Text.Trim().ToUpper();

            if (cboRecipeGroup.SelectedIndex < 0)
                MessageBox.Show("복사할 RecipeGroup을 선택하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (groupName.FwEmpty())
                MessageBox.Show("생성 RecipeGroup을 입력하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (sql.RecipeGroup.HasN(x => x.GroupID.Equals(groupName)))
                MessageBox.Show("똑같은 RecipeGroup이 존재합니다", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
            {
                var dr = MessageBox.Show($"{cboRecipeGroup.Text}->{groupName} 생성할까요?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No) return;

                // Each row of the source group is given the new GroupID and a fresh GUID ID, so
                // AddList stores them as rows of the new group.
                var list = sql.RecipeGroup.ListByGID(cboRecipeGroup.Text);

                list.FwEach(x =>
                {
                    x.GroupID = groupName;
                    x.ID = Guid.NewGuid().ToString();
                });

                sql.RecipeGroup.AddList(list);
                Init();
            }
        }
        #endregion
        #region btnDel_Click() : 삭제
        private void btnDel_Click(object sender, EventArgs e)
        {
            if (cboRecipeGroup.SelectedIndex < 0)
                MessageBox.Show("삭제할 RecipeGroupID을 선택하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
            {
                // The confirmation comes before the usage check, so the user may confirm and still
                // be refused.
                var dr = MessageBox.Show($"{cboRecipeGroup.Text} 정말 삭제 할까요?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No) return;
                // A group that any Recipe still uses is not deleted; its recipes have to be
                // removed first.
                if (sql.Recipe.HasN(x => x.GroupID.Equals(cboRecipeGroup.Text)))
                {
                    MessageBox.Show("먼저 Group 내에 Recipe 를 삭제 해주세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Every RecipeGroup row whose GroupID equals the selected text is removed.
                sql.RecipeGroup.DelN(x => x.GroupID == cboRecipeGroup.Text);
                Init();
            }
        }
        #endregion

        #region gridView1_RowCellStyle() : 배경 색 변경
        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView View = sender as GridView;
            // Each cell starts GreenYellow and is reset to the default colour when the RcpName
            // text contains any of these words. For example, "RINSE2" gets the default and "ETCH1"
            // stays green. The match is case-sensitive.
            string[] group = { "RINSE", "LOADER", "UNLOADER", "STAGE" };

            e.Appearance.BackColor = System.Drawing.Color.GreenYellow;
            group.FwEach(x =>
            {
                // The text is read from the RcpName column of the same row, so every cell in that
                // row gets the same colour.
                if (View.GetRowCellDisplayText(e.RowHandle, View.Columns["RcpName"]).Contains(x))
                {
                    e.Appearance.BackColor = System.Drawing.Color.Empty;
                }
            });
        }
        #endregion

        #region gridView1_EditFormPrepared() : 그리드 종류 뷰 설정
        private void gridView1_EditFormPrepared(object sender, EditFormPreparedEventArgs e)
        {
            // GroupID can be edited only on the new-item row, so the edit form cannot move an
            // existing row to another group.
            if(e.RowHandle == GridControl.NewItemRowHandle)
            {
                e.BindableControls["GroupID"].Enabled = true;
            }
            else
            {
                e.BindableControls["GroupID"].Enabled = false;
            }
        }
        #endregion

        #region gridView1_InvalidRowException() : 값 검증 실패 예외
        private void gridView1_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // A failed ValidateRow is raised as an exception carrying its error text instead of
            // the grid's default prompt.
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.ThrowException;
        }
        #endregion

        #region btnNew_Click() : 신규 생성
        private void btnNew_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtToRecipeGroup.Text.FwEmpty())
                {
                    MessageBox.Show("생성 RecipeGroup을 입력하세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The group ID is stored trimmed and uppercased, which matches the form the copy
                // button uses.
                string grpId = txtToRecipeGroup.Text.Trim().ToUpper();
                var dr = MessageBox.Show($"{grpId} Group 생성 할까요?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No) return;
                // The duplicate check runs after the confirmation and compares the uppercased ID.
                if (sql.RecipeGroup.HasN(x => x.GroupID == grpId))
                {
                    MessageBox.Show("동일한 Group존재 합니다.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                /* Tank에 대해 해당 그룹에 포함된 Recipe 생성 */
                var ltank = sql.Tank.All.OrderBy(x => x.TankNo).ToList();
                // One row is built for each tank, in TankNo order, and LimitMin and LimitMax are
                // not set here. SeqNo is TankNo minus one, so tank 1 gets SeqNo 0.
                var groups = new List<RecipeGroup>();
                ltank.FwEach(x => 
                {
                    RecipeGroup group = new RecipeGroup()
                    {
                        GroupID = grpId,
                        RcpName = x.ID,
                        SeqNo = x.TankNo -1,// 0 기반
                        TankGroup = x.GroupNo,
                    };
                    groups.Add(group);
                });
                // All rows are added in one AddList call, and Init then reloads them into the grid
                // and combo.
                sql.RecipeGroup.AddList(groups);
                
                Init();
                MessageBox.Show($"Group[{grpId}] 생성완료 되었습니다.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("생성중 에러가 발생 했습니다, 확인해 주세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                FormEvent.logger.E(ex);
            }
        }
        #endregion

        #region btnValid_Click() : 변경 가능 검증

        /// <summary>
        /// 그룹을 변경 가능한지 판단
        /// RecipeDataSetup에서 생성된 Recipe가 그룹에 해당하는 LimitMin, LimitMax를 넘어서는 값을 사용중인지 판단해 준다
        /// </summary>
        private void btnValid_Click (object sender, EventArgs e)
        {
            try
            {
                string grpId = cboRecipeGroup.Text.Trim();

                // With no recipe built on the group, any limits are usable and no comparison is
                // needed.
                var rcps = sql.Recipe.All.Where(x => x.GroupID.Equals(grpId)).ToList();
                if (rcps.Count == 0)
                {
                    MessageBox.Show("해당 Group으로 생성된 Recipe가 없습니다. 사용 가능합니다.");
                    return;
                }

                var lgrps = sql.RecipeGroup.ListByGID(grpId);
                List<Recipe> chkRcpll = new List<Recipe>();

                // The rule is the same as in ValidateRow but is applied to the stored rows of the
                // selected group. A recipe is listed once for each group row that shares its
                // RcpName and fails the limits.
                lgrps.FwEach(x =>
                {
                    rcps.FwEach(y =>
                    {
                        if (y.RcpName.Equals(x.RcpName))
                        {
                            if (y.Value == 0) return;

                            if (y.LowValue < x.LimitMin) chkRcpll.Add(y);
                            else if (y.HighValue > x.LimitMax) chkRcpll.Add(y);
                        }
                    });
                });

                if (chkRcpll.Count == 0) MessageBox.Show("해당 Group에 해당하는 Recipe는 사용 가능합니다.");
                else
                {
                    List<string> msgs = new List<string>();
                    // The findings are sorted by RcpID and shown one per line.
                    chkRcpll.OrderBy(x => x.RcpID).FwEach(x =>
                    {
                        msgs.Add(FwString.FwFormat("Process RcpID : {0}, RcpName : {1}", x.RcpID, x.RcpName));
                    });

                    MessageBox.Show(string.Join(Environment.NewLine, msgs));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("검증 중 에러가 발생 했습니다, 확인해 주세요", "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                FormEvent.logger.E(ex);
            }

        }
        #endregion
    }
}

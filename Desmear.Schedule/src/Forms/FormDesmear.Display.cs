/*
 * Draws the scheduling views of this form: crosshair labels on two DevExpress charts, a grid of
 * carriers, a Gantt chart of upcoming carrier schedules, and a panel of tank and carrier buttons
 * built from the Tank and Carrier tables. Tank buttons are named by tank number, position labels
 * by "P" plus the number, and carrier buttons by carrier ID. The colouring, positioning and
 * tooltip methods find their controls through these names, so InitDisplay must run before
 * InitDisplayColor, as pnlTank_Resize does. Most handlers log exceptions through logger.E, while
 * the tank and carrier colouring helpers discard them silently.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Floware;
using Floware.LINQ;
using DevExpress.XtraCharts;
using Floware.Utils;

namespace Desmear.Schedule.Forms
{
    public partial class FormDesmear : FormEvent
    {
        /// <summary>
        /// Each non-MOV element gets a label built from its own span and the span of its
        /// "&lt;name&gt;.MOV" companion, and the companion's own label is hidden. For example, a
        /// point spanning 10:00:00 to 10:00:30 with a 15-second companion span reads
        /// "Period:10:00:00~10:00:30, P:30s, M:15s".
        /// </summary>
        private void timeSchedule_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            try
            {
                foreach (var eleGroup in e.CrosshairElementGroups)
                {
                    // Any series whose name ends in "MOV" is left out, including names without a
                    // dot before it, so such series never get a label of their own here.
                    var eles = eleGroup.CrosshairElements.Where(x => !x.Series.Name.EndsWith("MOV")).ToList();
                    FwLambda.FwEach(eles, x =>
                    {
                        var movSeriesName = FwString.FwFormat("{0}.MOV", x.Series.Name);
                        // This looks up the companion by exact name inside the same crosshair
                        // group. The lookup only succeeds when the MOV series has a point under
                        // the cursor too; otherwise this element keeps its default label.
                        var movElement = eleGroup.CrosshairElements.FirstOrDefault(z => z.Series.Name.Equals(movSeriesName));
                        if (movElement == null) return;
                        movElement.Visible = false;
                        var spMOV = movElement.SeriesPoint;
                        // Both points are read as two DateTime values, start at index 0 and end at
                        // index 1, and the duration is end minus start.
                        double movSec = (spMOV.DateTimeValues[1] - spMOV.DateTimeValues[0]).TotalSeconds;
                        var sp = x.SeriesPoint;
                        var sSt = sp.DateTimeValues[0];
                        var sEt = sp.DateTimeValues[1];
                        var strSt = sSt.ToString("HH:mm:ss");
                        var strEt = sEt.ToString("HH:mm:ss");
                        // The seconds are a double and are printed with default formatting, so a
                        // span of 12.5 s shows as "12.5" and a reversed span shows as a negative
                        // number.
                        double diffSec = (sEt - sSt).TotalSeconds;
                        x.LabelElement.Text = string.Format("Period:{0}~{1}, P:{2}s, M:{3}s", strSt, strEt, diffSec, movSec);
                    });

                }

            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }
        /// <summary>
        /// Rebuilds the whole grid on every call, ordered by ID and then by MinNo, with each row's
        /// cells taken from the carrier's ToArray values.
        /// </summary>
        public void _DspCarrier()
        {
            try
            {
                dgvJig.Rows.Clear();
                var cars = sql.Carrier.All.OrderBy(x => x.ID).ThenBy(x => x.MinNo);
                foreach (var car in cars)
                {
                    // Each Carrier row is coloured as a whole: Lime while its State is
                    // RUN, otherwise White, so every refresh repaints all rows.
                    var rIdx = dgvJig.Rows.Add(car.ToArray());
                    var bgColor = car.State == Fw.MODEL.Carrier.E_CAR_STATE.RUN ? System.Drawing.Color.Lime : System.Drawing.Color.White;
                    foreach (DataGridViewCell cell in dgvJig.Rows[rIdx].Cells)
                    {
                        cell.Style.BackColor = bgColor;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }
        /// <summary>
        /// Keeps one Gantt series per carrier, named by carrier ID, holding only schedules whose
        /// InAbleTime is still in the future. An existing series is cleared and refilled, or
        /// removed once its carrier has no upcoming schedule. A series whose name matches no
        /// carrier ID is left untouched.
        /// </summary>
        public void CarrierChart()
        {
            try
            {

                // DateTime.Now is compared on each call, so entries drop out of the chart as their
                // InAbleTime passes.
                var iscMap = sql.ISchedule.All.Where(x => x.InAbleTime > DateTime.Now).FwGroupList(x => x.CarrierID);
                var jig = sql.Carrier.All;
                foreach (var car in jig)
                {
                    Series series = null;
                    var flagHas = carSchedule.Series.Any(z => z.Name.Equals(car.ID));
                    if (flagHas)
                    {
                        series = carSchedule.Series[car.ID];
                        // Points are cleared before the presence check, so a series that is kept
                        // is always rebuilt from the current schedule rather than appended to.
                        series.Points.Clear();
                        if (!iscMap.ContainsKey(car.ID))
                        {
                            carSchedule.Series.Remove(series);
                            continue;
                        }
                    }
                    else
                    {
                        if (!iscMap.ContainsKey(car.ID))
                        {
                            continue;
                        }
                        series = new Series(car.ID, ViewType.Gantt);
                        series.ValueScaleType = ScaleType.DateTime;
                        series.Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
                        carSchedule.Series.Add(series);
                    }

                    // Each schedule becomes one bar from OutTime to InAbleTime. Every bar uses the
                    // carrier ID as its argument, so all of a carrier's bars share one row,
                    // ordered by OutTime.
                    var iscs = iscMap[car.ID].OrderBy(z => z.OutTime).ToList();
                    FwLambda.FwEach(iscs, z =>
                    {
                        SeriesPoint sp = new SeriesPoint(car.ID, new DateTime[] { z.OutTime, z.InAbleTime });
                        series.Points.Add(sp);
                    });

                }
                // The axis options are applied only when at least one series exists. The value
                // axis shows times of day as HH:mm:ss, and hiding overlapping labels is turned off
                // on both axes.
                if (carSchedule.Series.Count > 0)
                {
                    var diagram = (GanttDiagram)carSchedule.Diagram;
                    diagram.AxisX.QualitativeScaleOptions.AutoGrid = false;
                    diagram.AxisX.DateTimeScaleOptions.GridSpacing = 1;
                    diagram.AxisX.Label.ResolveOverlappingOptions.AllowHide = false;
                    diagram.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Second;
                    diagram.AxisY.Label.TextPattern = "{A:HH:mm:ss}";
                    diagram.AxisY.Label.ResolveOverlappingOptions.AllowHide = false;

                }

            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }
        /// <summary>
        /// Labels every crosshair element with its span and duration. For example, a bar from
        /// 10:00:00 to 10:01:30 reads "MOV:10:00:00~10:01:30, M:90s".
        /// </summary>
        private void carSchedule_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            try
            {
                foreach (var eleGroup in e.CrosshairElementGroups)
                {
                    var eles = eleGroup.CrosshairElements;
                    FwLambda.FwEach(eles, x =>
                    {
                        var sp = x.SeriesPoint;
                        var sSt = sp.DateTimeValues[0];
                        var sEt = sp.DateTimeValues[1];
                        var strSt = sSt.ToString("HH:mm:ss");
                        var strEt = sEt.ToString("HH:mm:ss");
                        double diffSec = (sEt - sSt).TotalSeconds;
                        x.LabelElement.Text = string.Format("MOV:{0}~{1}, M:{2}s", strSt, strEt, diffSec);
                    });

                }
            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }

        /// <summary>
        /// Steps the shared colorIdx field through KnownColor values and wraps from 65 back to 43.
        /// When the value drawn is Cornsilk or Coral, the next index is taken instead. That skip is
        /// the only way index 65 is used; it pushes colorIdx to 66, which the next call resets to
        /// 43.
        /// </summary>
        private Color NextColor()
        {
            if (colorIdx >= 65) colorIdx = 43;
            var enumColor = EnumUtils.Chg<KnownColor>(colorIdx++);
            if (enumColor == KnownColor.Cornsilk || enumColor == KnownColor.Coral)
            {
                enumColor = EnumUtils.Chg<KnownColor>(colorIdx++);
            }

            return Color.FromKnownColor(enumColor);
        }
        /// <summary>
        /// Only the focused row is painted Lime and every other row White, so moving the focus
        /// repaints both the old row and the new one.
        /// </summary>
        private void gviwTank_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            try
            {
                var v = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                if (e.RowHandle == v.FocusedRowHandle)
                {
                    e.Appearance.BackColor = Color.Lime;
                }
                else
                {
                    e.Appearance.BackColor = Color.White;
                }

            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }
        /// <summary>
        /// Lays out one tank slot per tank number across the panel width minus 10 px. Each slot is
        /// three quarters button and one quarter gap. Heights are in sixths: the button takes the
        /// top three, and the position label sits in the fifth. For example, an 810x300 panel with
        /// 4 tank numbers gives 200 px slots, 150 px buttons, 50 px gaps, 150 px button height and
        /// labels at y=200. With no tanks, the integer division by zero throws and ends up in the
        /// catch.
        /// </summary>
        private void InitDisplay()
        {
            try
            {
                // MouseEnter is detached before the controls are cleared so the removed buttons no
                // longer point at this handler; the removed controls are disposed.
                foreach (var ctrl in pnlTank.Controls)
                {
                    if (ctrl is Button)
                    {
                        var btn = (Button)ctrl;
                        btn.MouseEnter -= new System.EventHandler(this.btnAni_MouseEnter);
                    }
                }
                var removed = pnlTank.Controls.Cast<Control>().ToList();
                pnlTank.Controls.Clear();
                removed.ForEach(x => x.Dispose());
                var tankAll = sql.Tank.All;

                var tankMap = tankAll.OrderBy(x => x.TankNo).FwGroupList(x => x.TankNo);

                var tankWidth = pnlTank.Width - 10;
                var slotWidth = tankWidth / tankMap.Keys.Count();


                var space_Width = slotWidth / 4;
                var tankBtnWidth = slotWidth - space_Width;
                var itemHeight = pnlTank.Height / 6;
                var tankBtnHeight = itemHeight * 3;
                var moveY = itemHeight * 4;


                int startX = 10;
                foreach (var tankNo in tankMap.Keys)
                {
                    var btnLoc = new System.Drawing.Point(startX, 0);
                    var btn = new System.Windows.Forms.Button();
                    btn.Location = btnLoc;
                    // Name is the key that TankUsed, TankStatus and the tooltip handler (through
                    // int.Parse) use to find this button again.
                    btn.Name = tankNo.ToString();
                    btn.Tag = "TANK";
                    var bSize = new System.Drawing.Size(tankBtnWidth, tankBtnHeight);
                    btn.Size = bSize;
                    btn.Text = tankNo.ToString();
                    btn.AutoSize = false;
                    btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                    btn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    btn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
                    btn.FlatAppearance.BorderSize = 1;
                    btn.MouseEnter += new System.EventHandler(btnAni_MouseEnter);

                    var label = new System.Windows.Forms.Label();
                    var lSize = new System.Drawing.Size(tankBtnWidth, itemHeight);
                    label.Size = lSize;
                    var lPoi = new System.Drawing.Point(startX, moveY);
                    label.Location = lPoi;
                    // The "P" plus number name is how carrier buttons are centred on a tank
                    // position, both here and in CarrierPos.
                    label.Name = "P" + tankNo.ToString();
                    label.Tag = "P" + tankNo.ToString();
                    label.Text = "●";
                    label.AutoSize = false;
                    label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                    startX += tankBtnWidth + space_Width;
                    pnlTank.Controls.Add(btn);
                    pnlTank.Controls.Add(label);
                }

                // Carrier buttons are twice a tank button wide and two sixths of the panel high,
                // centred on the label of the middle tank in MinNo..MaxNo. With integer division,
                // MinNo 3 and MaxNo 6 give 3 + 3/2 = 4, so the label is "P4".
                int carHeight = itemHeight * 2;
                int carWidth = tankBtnWidth * 2;

                var carAlls = sql.Carrier.All;

                FwLambda.FwEach(carAlls, x =>
                {
                    var center = x.MinNo + (x.MaxNo - x.MinNo) / 2;
                    // The name indexer returns null when no such label exists, and the next line
                    // then throws a NullReferenceException.
                    var label = (Label)pnlTank.Controls["P" + center.ToString()];
                    var lPointX = label.Location.X + label.Size.Width / 2;
                    var lPointY = label.Location.Y + label.Size.Height / 2;

                    var btn = new System.Windows.Forms.Button();
                    var btnLoc = new System.Drawing.Point(lPointX - carWidth / 2, lPointY - carHeight / 2);
                    btn.Location = btnLoc;
                    btn.Name = x.ID;
                    btn.Tag = "CAR";
                    var bSize = new System.Drawing.Size(carWidth, carHeight);
                    btn.Size = bSize;
                    btn.Text = "◀▶";
                    btn.AutoSize = false;
                    btn.FlatStyle = FlatStyle.Flat;
                    btn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    btn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
                    btn.FlatAppearance.BorderSize = 1;
                    btn.MouseEnter += new System.EventHandler(btnAni_MouseEnter);
                    pnlTank.Controls.Add(btn);
                    // The carrier button covers the label it is centred on. With 50 px items, the
                    // label spans y 200–250 and the button spans 175–275, so it is brought to the
                    // front to draw on top.
                    btn.BringToFront();
                });

            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }
        /// <summary>
        /// Applies the current database state to the buttons just built. The "UNLOADER" tank is
        /// skipped. Each tank's border is reset to black, because used is always false, and its
        /// background is set from Status. Each carrier's border, background and position follow its
        /// State, Status and Location.
        /// </summary>
        private void InitDisplayColor()
        {
            var tanks = sql.Tank.All.Where(x => !x.ID.Equals("UNLOADER")).ToList();
            FwLambda.FwEach(tanks, x =>
            {
                bool used = false;
                TankUsed(x.TankNo, used);
                TankStatus(x.TankNo, (int)x.Status);
            });

            var cars = sql.Carrier.All;
            FwLambda.FwEach(cars, x =>
            {
                CarrierState(x.No, (int)x.State);
                // The border follows State and the background Status.
                CarrierStatus(x.No, (int)x.Status);
                CarrierPos(x.No, x.Location);
            });
        }
        /// <summary>
        /// Uses integer halves. For example, a rectangle at (10,200) sized 150x50 gives (85,225).
        /// </summary>
        private System.Drawing.Point GetCenter(System.Drawing.Rectangle rect)
        {
            return new System.Drawing.Point(rect.Left + (rect.Width / 2), rect.Top + (rect.Height / 2));

        }
        /// <summary>
        /// The tooltip is rebuilt from the database on each hover, so it shows current values.
        /// Buttons tagged "TANK" are looked up by their numeric Name, and every other button is
        /// treated as a carrier looked up by ID.
        /// </summary>
        private void btnAni_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                var btn = (Button)sender;
                var tag = btn.Tag.ToString();
                if (tag.Equals("TANK"))
                {
                    var tank = sql.Tank.ListN(x => x.TankNo == int.Parse(btn.Name)).FirstOrDefault();
                    var tplMsg = FwString.FwFormat("ID={0}\nSTATUS:{1}\nKEY:{2}", tank.ID, tank.Status, tank.MaterialID);
                    toolTip.SetToolTip(btn, tplMsg);
                }
                else
                {
                    var carrier = sql.Carrier[btn.Name];
                    var tplMsg = FwString.FwFormat("ID={0}\nSTATE:{1}\nSTATUS:{2}", carrier.ID, carrier.State, carrier.Status);
                    toolTip.SetToolTip(btn, tplMsg);
                }
            }
            catch (Exception ex)
            {
                logger.E(ex);
            }
        }

        /// <summary>
        /// Resizing rebuilds every control for the new size and then recolours them. The order
        /// matters, because the colour methods find the controls by name.
        /// </summary>
        private void pnlTank_Resize(object sender, EventArgs e)
        {
            InitDisplay();
            InitDisplayColor();
        }

        /// <summary>
        /// Red border when the flag is set, black otherwise. Unknown tank numbers return early, and
        /// any other failure is discarded without logging.
        /// </summary>
        private void TankUsed(int no, bool isBitOn)
        {
            try
            {
                var hasTmp = sql.Tank.HasN(x => x.TankNo == no);
                if (!hasTmp) return;
                var btn = (Button)pnlTank.Controls[no.ToString()];
                btn.FlatAppearance.BorderColor = isBitOn ? System.Drawing.Color.Red : System.Drawing.Color.Black;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Maps EMPTY, BAR and PANEL to White, Orange and Lime. Any other status value leaves the
        /// current background unchanged.
        /// </summary>
        private void TankStatus(int subNo, int value)
        {
            try
            {
                var hasTmp = sql.Tank.HasN(x => x.TankNo == subNo);
                if (!hasTmp) return;
                var btn = (Button)pnlTank.Controls[subNo.ToString()];
                if (value == (int)Fw.MODEL.Tank.E_STATUS.EMPTY)
                {
                    btn.BackColor = System.Drawing.Color.White;
                }
                else if (value == (int)Fw.MODEL.Tank.E_STATUS.BAR)
                {
                    btn.BackColor = System.Drawing.Color.Orange;
                }
                else if (value == (int)Fw.MODEL.Tank.E_STATUS.PANEL)
                {
                    btn.BackColor = System.Drawing.Color.Lime;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Has no try/catch, unlike its neighbours, so a failure here propagates to the caller.
        /// Only IDLE gives a black border, and every other state gives Lime.
        /// </summary>
        private void CarrierState(int subNo, int value)
        {
            var carAlls = sql.Carrier.All;
            var carTemp = carAlls.FirstOrDefault(x => x.No == subNo);
            if (carTemp == null) return;
            var btn = (Button)pnlTank.Controls[carTemp.ID];
            if (btn == null) return;
            btn.FlatAppearance.BorderColor = value == (int)Fw.MODEL.Carrier.E_CAR_STATE.IDLE ? System.Drawing.Color.Black : System.Drawing.Color.Lime;
        }

        /// <summary>
        /// Carriers are matched by No, but their buttons are found by ID. A missing button throws
        /// inside the try and is discarded.
        /// </summary>
        private void CarrierStatus(int subNo, int value)
        {
            try
            {
                var carAlls = sql.Carrier.All;
                var carTemp = carAlls.FirstOrDefault(x => x.No == subNo);
                if (carTemp == null) return;
                var btn = (Button)pnlTank.Controls[carTemp.ID];
                if (value == (int)Fw.MODEL.Carrier.E_CAR_STATUS.EMPTY)
                {
                    btn.BackColor = System.Drawing.Color.White;
                }
                else if (value == (int)Fw.MODEL.Carrier.E_CAR_STATUS.BAR)
                {
                    btn.BackColor = System.Drawing.Color.Orange;
                }
                else if (value == (int)Fw.MODEL.Carrier.E_CAR_STATUS.PANEL)
                {
                    btn.BackColor = System.Drawing.Color.Lime;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the carrier button to the position label "P" plus value, centred horizontally,
        /// with its top 15 px above the label centre. For example, a label centred at (300,225) and
        /// a 300 px wide button give the location (150,210). This fixed offset differs from the
        /// half-height centring InitDisplay uses whenever the button is not 30 px high.
        /// </summary>
        private void CarrierPos(int subNo, int value)
        {
            try
            {
                var carAlls = sql.Carrier.All;
                var carTemp = carAlls.FirstOrDefault(x => x.No == subNo);
                if (carTemp == null) return;
                var btn = (Button)pnlTank.Controls[carTemp.ID];
                var label = (Label)pnlTank.Controls["P" + value.ToString()];
                if (label == null) return;
                var locCenter = GetCenter(label.Bounds);
                btn.Location = new System.Drawing.Point(locCenter.X - (btn.Size.Width / 2), locCenter.Y - 15);

            }
            catch
            {
            }
        }

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit Dispose call (disposing is
            // true), never from finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Loads the window definitions of the drawing that is open in the CAD session into a grid, lets
 * the user enter a new scale, unit and number of decimal places per row, and writes the changed
 * definitions back. Load allows one instance per process name, checks that a session can start,
 * and builds eleven columns whose indices are stored in Funcs static fields that every handler
 * here reads. The Get Info button scans the drawing, fills the grid and records which file was
 * scanned. The Set Info button turns edited rows into RenewPack entries and refuses to write if a
 * different file is now open. Each session use is bracketed by MgSession.ConvStart and a ConvStop
 * in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Informatix.MgFuncs;
using Informatix.MGDS;
using BulkWndSave.Properties;

namespace BulkWndSave {
	/// <summary>
	/// ウィンドウ定義等一括変更ツールの FormMain クラスです。
	/// </summary>
	public partial class FormMain : Form {
		/// <summary>
		/// Set by the Get Info button and compared, ignoring case, with the currently open file
		/// before any change is written. It is emptied when no drawing is open, so a later Set Info
		/// fails the comparison unless a new scan succeeds.
		/// </summary>
		private string scanedFileName = string.Empty;	//情報を取得した図面ファイル名
		/// <summary>
		/// Stays null if Load exits early, which is why the close handler checks it before saving
		/// the window size.
		/// </summary>
		private RegistWindowPosition RefWinPos;			//画面位置・サイズの記録/復元処理
		private Mutex mutex;							//多重起動禁止（起動中は保持する）

		public FormMain() {
			InitializeComponent();

			Icon = Resources.Icon;

			Funcs.InitFormStyle(this);
			// Keeps the user from shrinking the form below the size at which the grid and the
			// bottom group boxes still fit.
			MinimumSize = new System.Drawing.Size(736, 290);
		}

		//フォームロード時処理
		private void FormMain_Load(object sender, EventArgs e) {
			//多重起動禁止
			mutex = new Mutex(false, "Informatix:Tool" + Process.GetCurrentProcess().ProcessName);
			// WaitOne with a zero timeout returns at once, and false means another process with
			// the same name already owns the mutex. In that case this instance ends without
			// initializing anything.
			if(mutex.WaitOne(0, false) == false) {
				Application.ExitThread();
				return;
			}

			try {
				// If initialization throws, the form closes and none of the grid setup below runs.
				MgSession.Initialize();
			} catch(Exception ex) {
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}

			try {
				try {
					// This start is only a probe to see whether a session can begin. The finally
					// block stops it whether or not it succeeded, so each click handler later
					// starts its own session.
					MgSession.ConvStart();
				} catch(Exception ex) {
					MessageBox.Show("MicroGDSを初期化できません。\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					Close();
					return;
				}
			} finally {
				MgSession.ConvStop();
			}

			RefWinPos = new RegistWindowPosition(this, "FormMain");
			RefWinPos.RestoreSize();

			Funcs.InitDataGridView(this.dataGridView_Scale);

			dataGridView_Scale.ReadOnly = false;
			//列を定義
			this.dataGridView_Scale.ColumnCount = 0;
			// The order of these Add calls must match the index values assigned below. Index 5 is
			// the MultiComboBoxColumn that the click and editing handlers look for through
			// t_ScaleRatio_Column_Index.
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());
			this.dataGridView_Scale.Columns.Add(new MultiComboBoxColumn());
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());
			this.dataGridView_Scale.Columns.Add(new DataGridViewTextBoxColumn());

			// Handlers and grid code read these shared indices instead of literal numbers. Moving
			// a column means changing both the Add order and its index here.
			Funcs.t_FullWndName_Column_Index = 0;
			dataGridView_Scale.Columns[Funcs.t_FullWndName_Column_Index].Name = "フルウィンドウ定義名";
			Funcs.t_DispWndName_Column_Index = 1;
			dataGridView_Scale.Columns[Funcs.t_DispWndName_Column_Index].Name = "ウィンドウ定義名";
			Funcs.t_Phase_Column_Index = 2;
			dataGridView_Scale.Columns[Funcs.t_Phase_Column_Index].Name = "フェーズ数";
			Funcs.t_Object_Column_Index = 3;
			dataGridView_Scale.Columns[Funcs.t_Object_Column_Index].Name = "オブジェクト数";
			Funcs.t_SavedScale_Column_Index = 4;
			dataGridView_Scale.Columns[Funcs.t_SavedScale_Column_Index].Name = "保存済み縮尺";
			Funcs.t_ScaleRatio_Column_Index = 5;
			dataGridView_Scale.Columns[Funcs.t_ScaleRatio_Column_Index].Name = "縮尺出現率";
			Funcs.t_NewScale_Column_Index = 6;
			dataGridView_Scale.Columns[Funcs.t_NewScale_Column_Index].Name = "変更後の縮尺";
			Funcs.t_SavedUnit_Column_Index = 7;
			dataGridView_Scale.Columns[Funcs.t_SavedUnit_Column_Index].Name = "保存済み単位";
			Funcs.t_NewUnit_Column_Index = 8;
			dataGridView_Scale.Columns[Funcs.t_NewUnit_Column_Index].Name = "変更後の単位";
			Funcs.t_SavedDec_Column_Index = 9;
			dataGridView_Scale.Columns[Funcs.t_SavedDec_Column_Index].Name = "保存済み小数位";
			Funcs.t_NewDec_Column_Index = 10;
			dataGridView_Scale.Columns[Funcs.t_NewDec_Column_Index].Name = "変更後の小数位";
			//非表示/読み取り専用に
			dataGridView_Scale.Columns[Funcs.t_FullWndName_Column_Index].Visible = false;
			// The full name stays hidden but is the key that Set Info reads to build each
			// RenewPack. The display name next to it is never used as a key.
			dataGridView_Scale.Columns[Funcs.t_FullWndName_Column_Index].ReadOnly = true;
			dataGridView_Scale.Columns[Funcs.t_DispWndName_Column_Index].ReadOnly = true;
			dataGridView_Scale.Columns[Funcs.t_Phase_Column_Index].ReadOnly = true;
			dataGridView_Scale.Columns[Funcs.t_Object_Column_Index].ReadOnly = true;
			dataGridView_Scale.Columns[Funcs.t_SavedScale_Column_Index].ReadOnly = true;
			// The editable columns are exactly those the user or the common-setting buttons fill
			// in. The painting handler below shades every other data cell.
			dataGridView_Scale.Columns[Funcs.t_ScaleRatio_Column_Index].ReadOnly = false;
			dataGridView_Scale.Columns[Funcs.t_NewScale_Column_Index].ReadOnly = false;
			dataGridView_Scale.Columns[Funcs.t_SavedUnit_Column_Index].ReadOnly = true;
			dataGridView_Scale.Columns[Funcs.t_NewUnit_Column_Index].ReadOnly = false;
			dataGridView_Scale.Columns[Funcs.t_SavedDec_Column_Index].ReadOnly = true;
			dataGridView_Scale.Columns[Funcs.t_NewDec_Column_Index].ReadOnly = false;
			//列幅を調整
			dataGridView_Scale.Columns[Funcs.t_FullWndName_Column_Index].Width = 110;
			dataGridView_Scale.Columns[Funcs.t_DispWndName_Column_Index].Width = 110;
			dataGridView_Scale.Columns[Funcs.t_Phase_Column_Index].Width = 50;
			dataGridView_Scale.Columns[Funcs.t_Object_Column_Index].Width = 55;
			dataGridView_Scale.Columns[Funcs.t_SavedScale_Column_Index].Width = 60;
			dataGridView_Scale.Columns[Funcs.t_ScaleRatio_Column_Index].Width = 100;
			dataGridView_Scale.Columns[Funcs.t_NewScale_Column_Index].Width = 60;
			dataGridView_Scale.Columns[Funcs.t_SavedUnit_Column_Index].Width = 60;
			dataGridView_Scale.Columns[Funcs.t_NewUnit_Column_Index].Width = 60;
			dataGridView_Scale.Columns[Funcs.t_SavedDec_Column_Index].Width = 65;
			dataGridView_Scale.Columns[Funcs.t_NewDec_Column_Index].Width = 65;

			//ツールチップ設定
			dataGridView_Scale.Columns[Funcs.t_FullWndName_Column_Index].HeaderCell.ToolTipText = dataGridView_Scale.Columns[Funcs.t_FullWndName_Column_Index].Name;
			dataGridView_Scale.Columns[Funcs.t_DispWndName_Column_Index].HeaderCell.ToolTipText = dataGridView_Scale.Columns[Funcs.t_DispWndName_Column_Index].Name;
			dataGridView_Scale.Columns[Funcs.t_Phase_Column_Index].HeaderCell.ToolTipText = "検索該当フェーズ数/フェーズ総数";
			dataGridView_Scale.Columns[Funcs.t_Object_Column_Index].HeaderCell.ToolTipText = "検索該当オブジェクト数";
			dataGridView_Scale.Columns[Funcs.t_SavedScale_Column_Index].HeaderCell.ToolTipText = "ウィンドウ定義に保存済みの縮尺 (現在ステータスバーで設定中の縮尺)";
			dataGridView_Scale.Columns[Funcs.t_ScaleRatio_Column_Index].HeaderCell.ToolTipText = dataGridView_Scale.Columns[Funcs.t_ScaleRatio_Column_Index].Name;
			dataGridView_Scale.Columns[Funcs.t_NewScale_Column_Index].HeaderCell.ToolTipText = dataGridView_Scale.Columns[Funcs.t_NewScale_Column_Index].Name;

			dataGridView_Scale.Columns[Funcs.t_SavedUnit_Column_Index].HeaderCell.ToolTipText = "ウィンドウ定義に保存済みの単位 (現在ステータスバーで設定中の単位)";
			dataGridView_Scale.Columns[Funcs.t_NewUnit_Column_Index].HeaderCell.ToolTipText = dataGridView_Scale.Columns[Funcs.t_NewUnit_Column_Index].Name;
			dataGridView_Scale.Columns[Funcs.t_SavedDec_Column_Index].HeaderCell.ToolTipText = "ウィンドウ定義に保存済みの小数位 (現在ステータスバーで設定中の小数位)";
			dataGridView_Scale.Columns[Funcs.t_NewDec_Column_Index].HeaderCell.ToolTipText = dataGridView_Scale.Columns[Funcs.t_NewDec_Column_Index].Name;

			//入力は DropDownList のみ
			comboBox_CommonUnit.DropDownStyle = ComboBoxStyle.DropDownList;

			comboBox_CommonUnit.Items.Clear();
			foreach(string strUnit in Funcs.UnitSet.GetDispArray()) {
				comboBox_CommonUnit.Items.Add(strUnit);
			}
			// Setting the index raises comboBox_CommonUnit_SelectedIndexChanged, because that
			// handler is wired in InitializeComponent. This is what first fills the decimal-places
			// list.
			comboBox_CommonUnit.SelectedIndex = 0;

			//入力は DropDownList のみ
			comboBox_CommonDec.DropDownStyle = ComboBoxStyle.DropDownList;

			ToolTip tt = new ToolTip();
			tt.SetToolTip(checkBox_IncludeAssembly, "アセンブリオブジェクト内も検索します");
			tt.SetToolTip(checkBox_IncludeVisible, "ステータス「表示」フェーズも検索します");
			tt.SetToolTip(checkBox_IncludeHittable, "ステータス「参照可能」フェーズも検索します");
			tt.SetToolTip(checkBox_IncludeInvisible, "ステータス「非表示」フェーズも検索します");

			//変更不可に
			button_SetInfo.Enabled = false;

			//画面レイアウト初期化メニューを追加
			ContextMenuStrip cms = new ContextMenuStrip();
			ContextMenuStrip = cms;
			ToolStripMenuItem mi = new ToolStripMenuItem();
			mi.Text = "画面レイアウトの初期化";
			// Resets the form to the top-left of the screen at 736x449 and leaves minimized or
			// maximized state, which helps if a restored saved position puts the form off screen.
			mi.Click += delegate {
				this.Location = new System.Drawing.Point(0, 0);
				this.Size = new System.Drawing.Size(736, 449);
				this.WindowState = FormWindowState.Normal;
			};
			cms.Items.Add(mi);

			//入力フォーマット設定
			textBox_CommonScale.ImeMode = ImeMode.Disable;
			// Only the new-unit column allows the IME, so unit names can be typed in Japanese.
			// Every other cell holds numbers, so the IME is disabled there.
			dataGridView_Scale.CellEnter += delegate(object sub_sender, DataGridViewCellEventArgs sub_e) {
				DataGridView sub_dataGridView = (DataGridView) sub_sender;
				if(sub_e.ColumnIndex == Funcs.t_NewUnit_Column_Index) {
					sub_dataGridView.ImeMode = ImeMode.NoControl;
				} else {
					sub_dataGridView.ImeMode = ImeMode.Disable;
				}
			};
		}

		//フォームクローズ時処理
		private void FormMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
			// Called even when Load ended early; only the size saving depends on RefWinPos
			// existing.
			MgSession.Shutdown();

			if(RefWinPos != null) {
				RefWinPos.StoreSize();
			}
		}

		//コンボボックスのクリック時の処理
		private void dataGridView_Scale_CellClick(object sender, DataGridViewCellEventArgs e) {
			// A click in the scale-ratio column opens that row's drop-down at once, instead of
			// needing one click to select the cell and another to open the list. Header clicks
			// give RowIndex -1 and are ignored.
			if(e.ColumnIndex == Funcs.t_ScaleRatio_Column_Index) {
				int currentRowIndex = e.RowIndex;
				//コンボボックスをドロップダウンした状態にする
				if(currentRowIndex > -1) {
					dataGridView_Scale.BeginEdit(false);
					DataGridViewComboBoxEditingControl combo = dataGridView_Scale.EditingControl as DataGridViewComboBoxEditingControl;
					combo.DroppedDown = true;
				}
			}
		}

		/// <summary>
		/// Holds the scale-ratio editor only while a cell is being edited, from
		/// EditingControlShowing until CellEndEdit. It is null at all other times.
		/// </summary>
		private MultiComboBoxEditingControl multiComboBox = null;	//倍率設定用のコンボボックス
		/// <summary>
		/// Records the row the editor was shown for, so a selection change writes into that row
		/// even if the current row changes later.
		/// </summary>
		private int multiComboRowIndex = 0;							//倍率設定用のコンボボックスを編集している行インデックス

		//編集用コントロール変更イベント処理
		private void dataGridView_Scale_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
			if(e.Control is MultiComboBoxEditingControl) {
				//編集用コンボボックスのイベントハンドラ登録
				DataGridView dataGridView = (DataGridView) sender;
				if(dataGridView.CurrentCell.ColumnIndex == Funcs.t_ScaleRatio_Column_Index) {
					this.multiComboBox = (MultiComboBoxEditingControl) e.Control;
					this.multiComboRowIndex = dataGridView.CurrentRow.Index;

					// Each subscription here is paired with a removal in CellEndEdit. The grid can
					// hand back the same editing control on a later edit, so without the removal
					// the handlers would pile up and fire several times per selection.
					this.multiComboBox.SelectedIndexChanged += new EventHandler(multiComboBox_SelectedIndexChanged);
				}
			}
		}

		//セル編集終了時の処理
		private void dataGridView_Scale_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
			//編集用コンボボックスのイベントハンドラ登録解除
			if(this.multiComboBox != null) {
				this.multiComboBox.SelectedIndexChanged -= new EventHandler(multiComboBox_SelectedIndexChanged);
				this.multiComboBox = null;
			}
		}

		//セル描画処理
		private void dataGridView_Scale_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
			// Negative indices are header cells, which keep their own style.
			if(e.ColumnIndex >= 0 && e.RowIndex >= 0) {
				if(e.ColumnIndex == Funcs.t_NewScale_Column_Index) {
					return;
				} else if(e.ColumnIndex == Funcs.t_NewUnit_Column_Index) {
					return;
				} else if(e.ColumnIndex == Funcs.t_NewDec_Column_Index) {
					return;
				}

				// Every data cell outside the three editable "new" columns is given a dark
				// background. This includes the scale-ratio column even though it accepts edits.
				try {
					//ロック中表示の色
					if((e.PaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background) {
						e.CellStyle.BackColor = SystemColors.ControlDark;
					}
				} catch(Exception) {
				}
			}
		}

		//倍率設定用のコンボボックスの選択変更時の処理
		private void multiComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			// The selected item is a ScalePack; its dScale value becomes the proposed new scale
			// for the row recorded when editing began. For example, choosing an item with dScale
			// 500 puts "500" into that row's new-scale cell.
			MultiComboBoxEditingControl multiComboBox = (MultiComboBoxEditingControl) sender;
			ScalePack sp = (ScalePack) multiComboBox.SelectedItem;

			dataGridView_Scale.Rows[this.multiComboRowIndex].Cells[Funcs.t_NewScale_Column_Index].Value = sp.dScale.ToString();
		}

		//単位選択時の処理
		private void comboBox_CommonUnit_SelectedIndexChanged(object sender, EventArgs e) {
			string strUnit = comboBox_CommonUnit.Text;

			// The decimal-places choices depend on the unit, so the list is rebuilt on every unit
			// change. If GetDecArray returns null the list stays empty and nothing is selected.
			comboBox_CommonDec.Items.Clear();

			string[] strArray = Funcs.UnitSet.GetDecArray(strUnit);
			if(strArray != null) {
				foreach(string strDec in strArray) {
					comboBox_CommonDec.Items.Add(strDec);
				}
				comboBox_CommonDec.SelectedIndex = 0;
			}
		}

		//情報取得イベント処理
		private void button_GetInfo_Click(object sender, EventArgs e) {
			// bIsCadMulti is set when the system type is MDS. bOpened is set only after
			// CF.Initialise returns, so the finally block calls CF.DBClose and CF.Shutdown only
			// when they are paired with a successful initialise.
			bool bIsCadMulti = false;
			bool bOpened = false;
			int db_num = 0;
			try {
				MgSession.ConvStart();

				int i_file_version, i_os_version;
				Sys sys = Cad.GetSystemType(out i_file_version, out i_os_version);
				if(sys == Sys.NULLSYS) {
					scanedFileName = string.Empty;
					throw new Exception("図面ファイルが開かれていません。");
				}

				if(sys == Sys.MDS) {
					bIsCadMulti = true;
				}

				// Recorded before the scan, so a scan that throws afterwards still leaves the name
				// of the drawing that was open.
				Cad.GetSetData(out scanedFileName);

				//動的DBを開く
				if(bIsCadMulti) {
					CF.Initialise();
					bOpened = true;
					db_num = CF.DBOpen(scanedFileName);
				}

				//レイヤーのタイプを取得
				LayerInfo li = new LayerInfo();
				if(bOpened) {
					li.SetMultiDB(db_num);
				}
				// The layer scan must run before WndInfo is built, because the LayerInfo object is
				// passed to its constructor.
				li.ScanLayer();

				//ウィンドウ定義を走査し、DataGridView に追加
				WndInfo wi = new WndInfo(li, checkBox_IncludeAssembly.Checked);
				if(bOpened) {
					wi.SetMultiDB(db_num);
				}
				// The three check boxes choose which phase statuses, besides those WndInfo already
				// covers, are included in the search.
				wi.SetStatus(checkBox_IncludeHittable.Checked, checkBox_IncludeVisible.Checked, checkBox_IncludeInvisible.Checked);
				wi.ScanWindow();

				DataGridViewRowCollection dgvrc = dataGridView_Scale.Rows;
				// Old rows are removed first, so the grid only ever shows the result of the latest
				// scan.
				dgvrc.Clear();
				wi.AddGrid(dgvrc);

				//描画 新規
				DataGridView dgv = dataGridView_Scale;
				// Set Info is enabled only when the scan found rows. An empty result also clears
				// the common-scale box, which would otherwise still show the previous drawing's
				// value.
				if(dgv.RowCount > 0) {
					//選択解除
					dgv.ClearSelection();
					textBox_CommonScale.Text = wi.CommonScale.ToString();

					//変更を可能に
					button_SetInfo.Enabled = true;
				} else {
					textBox_CommonScale.Clear();

					//変更不可に
					button_SetInfo.Enabled = false;
				}
			} catch(Exception ex) {
				MessageBox.Show("エラー：" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} finally {
				if(bIsCadMulti) {
					if(bOpened) {
						CF.DBClose(db_num);
						CF.Shutdown();
						bOpened = false;
					}
				}
				MgSession.ConvStop();
			}
		}

		//変更イベント処理
		private void button_SetInfo_Click(object sender, EventArgs e) {
			DataGridView dgv = dataGridView_Scale;

			//変更情報
			List<RenewPack> lstRenewWnd = new List<RenewPack>();

			////縮尺
			for(int i = 0; i < dgv.RowCount; ++i) {
				//桁揃えバグ対策
				if(dgv.Rows[i].Cells[Funcs.t_NewScale_Column_Index].Value == null) {
					continue;
				}

				string strVal = dgv.Rows[i].Cells[Funcs.t_NewScale_Column_Index].Value.ToString().Trim();
				if(strVal.Equals(string.Empty)) {

				} else {
					// check_scale_value shows its own message and returns 0 on any invalid input.
					// Because a valid scale must be positive, 0 can only mean failure, so the
					// whole click stops here.
					double nVal = check_scale_value(strVal, (i + 1).ToString() + "行目の");
					if(nVal == 0) {
						return;
					}

					string strSavedVal = dgv.Rows[i].Cells[Funcs.t_SavedScale_Column_Index].Value.ToString();
					int nSpaceIndex = strSavedVal.IndexOf(" ");	//「現在縮尺」は p と M の間にスペースが入る
					if(nSpaceIndex > -1) {
						strSavedVal = strSavedVal.Substring(0, nSpaceIndex);
					}
					// Only the part before the first space is parsed. For example, a saved value
					// of "250 xyz" gives 250, and a new value of 250 then counts as unchanged and
					// is skipped.
					double nSavedVal = double.Parse(strSavedVal);

					//前と変更が無ければスルー
					if(nSavedVal == nVal) {
						continue;
					}

					string strWndName = dgv.Rows[i].Cells[Funcs.t_FullWndName_Column_Index].Value.ToString();
					RenewPack renewWnd = new RenewPack();
					renewWnd.SetScale(strWndName, nVal);
					lstRenewWnd.Add(renewWnd);
				}
			}

			////単位・小数位
			for(int i = 0; i < dgv.RowCount; ++i) {
				string strNewUnitVal = string.Empty;
				if(dgv.Rows[i].Cells[Funcs.t_NewUnit_Column_Index].Value != null) {
					strNewUnitVal = dgv.Rows[i].Cells[Funcs.t_NewUnit_Column_Index].Value.ToString().Trim();
				}
				string strNewDecVal = string.Empty;
				if(dgv.Rows[i].Cells[Funcs.t_NewDec_Column_Index].Value != null) {
					strNewDecVal = dgv.Rows[i].Cells[Funcs.t_NewDec_Column_Index].Value.ToString().Trim();
				}
				if(strNewUnitVal.Equals(string.Empty) && strNewDecVal.Equals(string.Empty)) {
					continue;
				}

				string strSavedUnitVal = dgv.Rows[i].Cells[Funcs.t_SavedUnit_Column_Index].Value.ToString();
				int nSpaceIndex = strSavedUnitVal.IndexOf(" ");	//「現在単位」は日本語と１文字のスペースが入っている
				if(nSpaceIndex > -1) {
					strSavedUnitVal = strSavedUnitVal.Substring(0, nSpaceIndex);
				}
				string strSavedDecVal = dgv.Rows[i].Cells[Funcs.t_SavedDec_Column_Index].Value.ToString();
				nSpaceIndex = strSavedDecVal.IndexOf(" ");	//「(現在の小数位 : ...)」は「(現在の小数位」の後にスペースが入っている
				if(nSpaceIndex > -1) {
					strSavedDecVal = strSavedDecVal.Substring(0, nSpaceIndex);
				}

				if(strNewUnitVal.Equals(string.Empty)) {
					strNewUnitVal = strSavedUnitVal;
				}
				if(strNewDecVal.Equals(string.Empty)) {
					strNewDecVal = strSavedDecVal;
				}

				//前と変更が無ければスルー
				if(strNewUnitVal.Equals(strSavedUnitVal) && strNewDecVal.Equals(strSavedDecVal)) {
					continue;
				}

				// CheckValue receives the row number for its message. A false result stops the
				// click before any change reaches the drawing.
				bool bCheck = Funcs.UnitSet.CheckValue(strNewUnitVal, strNewDecVal, (i + 1).ToString() + "行目に");
				if(!bCheck) {
					return;
				}

				int nNewDecVal = int.Parse(strNewDecVal);
				string strWndName = dgv.Rows[i].Cells[Funcs.t_FullWndName_Column_Index].Value.ToString();
				RenewPack renewWnd = null;
				// A window whose scale was already queued in the first pass is given its unit on
				// the same entry, matched by full name. This way one window yields one RenewPack,
				// and the confirmation count is not doubled.
				foreach(RenewPack rnwpk in lstRenewWnd) {
					if(rnwpk.WndName.Equals(strWndName)) {
						renewWnd = rnwpk;
						break;
					}
				}
				if(renewWnd != null) {
					// The unit name from the grid is converted by GetUkUnitName before it is
					// stored, so the grid text is not written directly.
					renewWnd.SetUnit(strWndName, Funcs.UnitSet.GetUkUnitName(strNewUnitVal), nNewDecVal);
				} else {
					renewWnd = new RenewPack();
					renewWnd.SetUnit(strWndName, Funcs.UnitSet.GetUkUnitName(strNewUnitVal), nNewDecVal);
					lstRenewWnd.Add(renewWnd);
				}
			}

			//個数チェック
			if(lstRenewWnd.Count < 1) {
				MessageBox.Show("変更箇所がありません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//確認メッセージ
			DialogResult dr = MessageBox.Show(lstRenewWnd.Count.ToString() + "個のウィンドウ定義を変更しますか？", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(dr == DialogResult.No) {
				return;
			}

			//変更を実行
			bool bIsCadMulti = false;
			bool bOpened = false;
			int db_num = 0;
			try {
				MgSession.ConvStart();

				int i_file_version, i_os_version;
				Sys sys = Cad.GetSystemType(out i_file_version, out i_os_version);
				if(sys == Sys.NULLSYS) {
					scanedFileName = string.Empty;
					throw new Exception("図面ファイルが開かれていません。");
				}

				if(sys == Sys.MDS) {
					bIsCadMulti = true;
				}

				//動的DBを開く
				string strName = string.Empty;
				Cad.GetSetData(out strName);
				// Writing is refused unless the open drawing's name matches the name recorded by
				// the last Get Info, ignoring case. This stops grid rows from one file being
				// applied to another.
				if(!scanedFileName.Equals(strName, StringComparison.CurrentCultureIgnoreCase)) {
					throw new Exception("情報を取得した図面ファイルと異なります。");
				}

				if(bIsCadMulti) {
					CF.Initialise();
					bOpened = true;
					db_num = CF.DBOpen(scanedFileName);
				}

				WndInfo wi = new WndInfo(lstRenewWnd);
				wi.SetMultiDB(db_num);
				// All queued changes are applied in this one call, while the session and any CF
				// database are open. The grid is not refreshed afterwards; the message below asks
				// the user to run Get Info again.
				wi.UpdateScale();

			} catch(Exception ex) {
				MessageBox.Show("エラー：" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			} finally {
				if(bIsCadMulti) {
					if(bOpened) {
						CF.DBClose(db_num);
						CF.Shutdown();
						bOpened = false;
					}
				}
				MgSession.ConvStop();
			}

			//終了メッセージ
			MessageBox.Show("ウィンドウ定義を変更しました。表示を更新する場合は「情報を取得」をクリックしてください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		//全て選択イベント処理
		private void button_SelectAll_Click(object sender, EventArgs e) {
			dataGridView_Scale.SelectAll();
		}

		//選択解除イベント処理
		private void button_ClearSelect_Click(object sender, EventArgs e) {
			dataGridView_Scale.ClearSelection();
		}

		//縮尺チェック
		private double check_scale_value(string sVal, string sHead) {
			// Returns the parsed scale denominator, or 0 after showing an error. Blank input, text
			// that double.Parse rejects, zero or negative values, and values above 100,000,000 all
			// return 0. For example, "500" returns 500, "-5" returns 0, and "200000000" returns 0.
			double dVal = 0;

			if(sVal.Equals(string.Empty)) {
				MessageBox.Show("エラー：" + sHead + "縮尺を入力してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			try {
				dVal = double.Parse(sVal);
			} catch(Exception) {
				MessageBox.Show("エラー：" + sHead + "縮尺に半角の数値を指定してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			if(dVal <= 0) {
				MessageBox.Show("エラー：" + sHead + "縮尺に正の数値を指定してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			//入力は縮尺分母が 100,000,000 以下の制限
			if(dVal > 100000000) {
				MessageBox.Show("エラー：" + sHead + "縮尺に100,000,000以下の数値を指定してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			return dVal;
		}

		//縮尺設定イベント処理
		private void button_SetScales_Click(object sender, EventArgs e) {
			// The text is validated once here, then the raw trimmed-free text box contents, not
			// the parsed number, are copied into each selected row. Set Info checks each row again
			// when it runs.
			double nVal = check_scale_value(textBox_CommonScale.Text.Trim(), "設定する");
			if(nVal == 0) {
				return;
			}
			
			bool bSelected = false;
			DataGridView dgv = dataGridView_Scale;
			for(int i = 0; i < dgv.RowCount; ++i) {
				if(dgv.Rows[i].Selected) {
					bSelected = true;
					dgv.Rows[i].Cells[Funcs.t_NewScale_Column_Index].Value = textBox_CommonScale.Text;
				}
			}
			if(!bSelected) {
				MessageBox.Show("エラー：設定するウィンドウ定義名を選択してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		//単位・小数位設定イベント処理
		private void button_SetUnitsAndDecs_Click(object sender, EventArgs e) {
			// Copies the common unit and decimal places as shown text into every selected row. If
			// no row is selected, an error is shown and nothing changes.
			bool bSelected = false;
			DataGridView dgv = dataGridView_Scale;
			for(int i = 0; i < dgv.RowCount; ++i) {
				if(dgv.Rows[i].Selected) {
					bSelected = true;
					dgv.Rows[i].Cells[Funcs.t_NewUnit_Column_Index].Value = comboBox_CommonUnit.Text;
					dgv.Rows[i].Cells[Funcs.t_NewDec_Column_Index].Value = comboBox_CommonDec.Text;
				}
			}
			if(!bSelected) {
				MessageBox.Show("エラー：設定するウィンドウ定義名を選択してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			// components is never assigned in InitializeComponent, so it stays null and only the
			// base class disposes the child controls.
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls, sets their positions and styles, and wires the event handlers that
		/// the methods above depend on. The Load and FormClosed handlers are attached here as well.
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.button_GetInfo = new System.Windows.Forms.Button();
			this.checkBox_IncludeAssembly = new System.Windows.Forms.CheckBox();
			this.dataGridView_Scale = new System.Windows.Forms.DataGridView();
			this.checkBox_IncludeVisible = new System.Windows.Forms.CheckBox();
			this.checkBox_IncludeInvisible = new System.Windows.Forms.CheckBox();
			this.checkBox_IncludeHittable = new System.Windows.Forms.CheckBox();
			this.button_SetInfo = new System.Windows.Forms.Button();
			this.button_SelectAll = new System.Windows.Forms.Button();
			this.button_ClearSelect = new System.Windows.Forms.Button();
			this.textBox_CommonScale = new System.Windows.Forms.TextBox();
			this.button_SetScales = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBox_CommonDec = new System.Windows.Forms.ComboBox();
			this.button_SetUnitsAndDecs = new System.Windows.Forms.Button();
			this.comboBox_CommonUnit = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize) (this.dataGridView_Scale)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_GetInfo
			// 
			this.button_GetInfo.Location = new System.Drawing.Point(7, 15);
			this.button_GetInfo.Name = "button_GetInfo";
			this.button_GetInfo.Size = new System.Drawing.Size(87, 23);
			this.button_GetInfo.TabIndex = 0;
			this.button_GetInfo.Text = "情報を取得";
			this.button_GetInfo.UseVisualStyleBackColor = true;
			this.button_GetInfo.Click += new System.EventHandler(this.button_GetInfo_Click);
			// 
			// checkBox_IncludeAssembly
			// 
			this.checkBox_IncludeAssembly.AutoSize = true;
			this.checkBox_IncludeAssembly.Location = new System.Drawing.Point(6, 18);
			this.checkBox_IncludeAssembly.Name = "checkBox_IncludeAssembly";
			this.checkBox_IncludeAssembly.Size = new System.Drawing.Size(164, 16);
			this.checkBox_IncludeAssembly.TabIndex = 0;
			this.checkBox_IncludeAssembly.Text = "アセンブリオブジェクト内も検索";
			this.checkBox_IncludeAssembly.UseVisualStyleBackColor = true;
			// 
			// dataGridView_Scale
			// 
			this.dataGridView_Scale.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridView_Scale.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dataGridView_Scale.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (128)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView_Scale.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView_Scale.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (128)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView_Scale.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridView_Scale.GridColor = System.Drawing.Color.Tan;
			this.dataGridView_Scale.Location = new System.Drawing.Point(7, 44);
			this.dataGridView_Scale.Name = "dataGridView_Scale";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (128)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView_Scale.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridView_Scale.RowHeadersWidth = 4;
			this.dataGridView_Scale.RowTemplate.Height = 21;
			this.dataGridView_Scale.Size = new System.Drawing.Size(689, 244);
			this.dataGridView_Scale.StandardTab = true;
			this.dataGridView_Scale.TabIndex = 3;
			this.dataGridView_Scale.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Scale_CellEndEdit);
			this.dataGridView_Scale.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_Scale_CellPainting);
			this.dataGridView_Scale.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Scale_CellClick);
			this.dataGridView_Scale.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView_Scale_EditingControlShowing);
			// 
			// checkBox_IncludeVisible
			// 
			this.checkBox_IncludeVisible.AutoSize = true;
			this.checkBox_IncludeVisible.Location = new System.Drawing.Point(194, 18);
			this.checkBox_IncludeVisible.Name = "checkBox_IncludeVisible";
			this.checkBox_IncludeVisible.Size = new System.Drawing.Size(116, 16);
			this.checkBox_IncludeVisible.TabIndex = 1;
			this.checkBox_IncludeVisible.Text = "表示フェーズも検索";
			this.checkBox_IncludeVisible.UseVisualStyleBackColor = true;
			// 
			// checkBox_IncludeInvisible
			// 
			this.checkBox_IncludeInvisible.AutoSize = true;
			this.checkBox_IncludeInvisible.Location = new System.Drawing.Point(498, 18);
			this.checkBox_IncludeInvisible.Name = "checkBox_IncludeInvisible";
			this.checkBox_IncludeInvisible.Size = new System.Drawing.Size(128, 16);
			this.checkBox_IncludeInvisible.TabIndex = 3;
			this.checkBox_IncludeInvisible.Text = "非表示フェーズも検索";
			this.checkBox_IncludeInvisible.UseVisualStyleBackColor = true;
			// 
			// checkBox_IncludeHittable
			// 
			this.checkBox_IncludeHittable.AutoSize = true;
			this.checkBox_IncludeHittable.Location = new System.Drawing.Point(339, 18);
			this.checkBox_IncludeHittable.Name = "checkBox_IncludeHittable";
			this.checkBox_IncludeHittable.Size = new System.Drawing.Size(140, 16);
			this.checkBox_IncludeHittable.TabIndex = 2;
			this.checkBox_IncludeHittable.Text = "参照可能フェーズも検索";
			this.checkBox_IncludeHittable.UseVisualStyleBackColor = true;
			// 
			// button_SetInfo
			// 
			this.button_SetInfo.Location = new System.Drawing.Point(5, 16);
			this.button_SetInfo.Name = "button_SetInfo";
			this.button_SetInfo.Size = new System.Drawing.Size(86, 23);
			this.button_SetInfo.TabIndex = 0;
			this.button_SetInfo.Text = "情報を変更";
			this.button_SetInfo.UseVisualStyleBackColor = true;
			this.button_SetInfo.Click += new System.EventHandler(this.button_SetInfo_Click);
			// 
			// button_SelectAll
			// 
			this.button_SelectAll.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button_SelectAll.Location = new System.Drawing.Point(540, 15);
			this.button_SelectAll.Name = "button_SelectAll";
			this.button_SelectAll.Size = new System.Drawing.Size(75, 23);
			this.button_SelectAll.TabIndex = 1;
			this.button_SelectAll.Text = "全て選択";
			this.button_SelectAll.UseVisualStyleBackColor = true;
			this.button_SelectAll.Click += new System.EventHandler(this.button_SelectAll_Click);
			// 
			// button_ClearSelect
			// 
			this.button_ClearSelect.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button_ClearSelect.Location = new System.Drawing.Point(621, 15);
			this.button_ClearSelect.Name = "button_ClearSelect";
			this.button_ClearSelect.Size = new System.Drawing.Size(75, 23);
			this.button_ClearSelect.TabIndex = 2;
			this.button_ClearSelect.Text = "選択解除";
			this.button_ClearSelect.UseVisualStyleBackColor = true;
			this.button_ClearSelect.Click += new System.EventHandler(this.button_ClearSelect_Click);
			// 
			// textBox_CommonScale
			// 
			this.textBox_CommonScale.Location = new System.Drawing.Point(93, 18);
			this.textBox_CommonScale.Name = "textBox_CommonScale";
			this.textBox_CommonScale.Size = new System.Drawing.Size(70, 19);
			this.textBox_CommonScale.TabIndex = 1;
			// 
			// button_SetScales
			// 
			this.button_SetScales.Location = new System.Drawing.Point(169, 15);
			this.button_SetScales.Name = "button_SetScales";
			this.button_SetScales.Size = new System.Drawing.Size(78, 23);
			this.button_SetScales.TabIndex = 2;
			this.button_SetScales.Text = "縮尺の設定";
			this.button_SetScales.UseVisualStyleBackColor = true;
			this.button_SetScales.Click += new System.EventHandler(this.button_SetScales_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.comboBox_CommonDec);
			this.groupBox1.Controls.Add(this.button_SetUnitsAndDecs);
			this.groupBox1.Controls.Add(this.comboBox_CommonUnit);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.button_SetScales);
			this.groupBox1.Controls.Add(this.textBox_CommonScale);
			this.groupBox1.Location = new System.Drawing.Point(8, 354);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(600, 48);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "③選択行のウィンドウ定義に設定";
			// 
			// comboBox_CommonDec
			// 
			this.comboBox_CommonDec.FormattingEnabled = true;
			this.comboBox_CommonDec.Location = new System.Drawing.Point(434, 18);
			this.comboBox_CommonDec.Name = "comboBox_CommonDec";
			this.comboBox_CommonDec.Size = new System.Drawing.Size(34, 20);
			this.comboBox_CommonDec.TabIndex = 5;
			// 
			// button_SetUnitsAndDecs
			// 
			this.button_SetUnitsAndDecs.Location = new System.Drawing.Point(474, 16);
			this.button_SetUnitsAndDecs.Name = "button_SetUnitsAndDecs";
			this.button_SetUnitsAndDecs.Size = new System.Drawing.Size(120, 23);
			this.button_SetUnitsAndDecs.TabIndex = 6;
			this.button_SetUnitsAndDecs.Text = "単位・小数位の設定";
			this.button_SetUnitsAndDecs.UseVisualStyleBackColor = true;
			this.button_SetUnitsAndDecs.Click += new System.EventHandler(this.button_SetUnitsAndDecs_Click);
			// 
			// comboBox_CommonUnit
			// 
			this.comboBox_CommonUnit.FormattingEnabled = true;
			this.comboBox_CommonUnit.Location = new System.Drawing.Point(348, 18);
			this.comboBox_CommonUnit.Name = "comboBox_CommonUnit";
			this.comboBox_CommonUnit.Size = new System.Drawing.Size(80, 20);
			this.comboBox_CommonUnit.TabIndex = 4;
			this.comboBox_CommonUnit.SelectedIndexChanged += new System.EventHandler(this.comboBox_CommonUnit_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(260, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 27);
			this.label2.TabIndex = 3;
			this.label2.Text = "変更後の単位および小数位：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(81, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "変更後の縮尺：";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.checkBox_IncludeAssembly);
			this.groupBox2.Controls.Add(this.checkBox_IncludeHittable);
			this.groupBox2.Controls.Add(this.checkBox_IncludeVisible);
			this.groupBox2.Controls.Add(this.checkBox_IncludeInvisible);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(702, 40);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "①情報を取得する対象の指定";
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.button_GetInfo);
			this.groupBox3.Controls.Add(this.dataGridView_Scale);
			this.groupBox3.Controls.Add(this.button_ClearSelect);
			this.groupBox3.Controls.Add(this.button_SelectAll);
			this.groupBox3.Location = new System.Drawing.Point(8, 54);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(702, 294);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "②情報の確認・変更";
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.button_SetInfo);
			this.groupBox4.Location = new System.Drawing.Point(614, 354);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(96, 48);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "④変更";
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(720, 412);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "FormMain";
			this.Text = "ウィンドウ定義の一括変更";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			((System.ComponentModel.ISupportInitialize) (this.dataGridView_Scale)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Controls created by InitializeComponent. dataGridView_Scale is protected, while the rest
		/// are private to the form.
		/// </summary>
		private System.Windows.Forms.Button button_GetInfo;
		private System.Windows.Forms.CheckBox checkBox_IncludeAssembly;
		protected System.Windows.Forms.DataGridView dataGridView_Scale;
		private System.Windows.Forms.CheckBox checkBox_IncludeVisible;
		private System.Windows.Forms.CheckBox checkBox_IncludeInvisible;
		private System.Windows.Forms.CheckBox checkBox_IncludeHittable;
		private System.Windows.Forms.Button button_SetInfo;
		private System.Windows.Forms.Button button_SelectAll;
		private System.Windows.Forms.Button button_ClearSelect;
		private System.Windows.Forms.TextBox textBox_CommonScale;
		private System.Windows.Forms.Button button_SetScales;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.ComboBox comboBox_CommonUnit;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button_SetUnitsAndDecs;
		private System.Windows.Forms.ComboBox comboBox_CommonDec;
		private System.Windows.Forms.Panel pnlOrder1;
		private System.Windows.Forms.Panel pnlOrder2;
		private System.Windows.Forms.DataGridView gvScaleList;
	}
}

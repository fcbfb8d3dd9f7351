/*
 * Classifies the line figures of a drawing by the mark boxes near them, then redraws each group
 * with its row's count. The user first picks a sample figure, then collects matching figures from
 * the whole drawing or a zone. RecNumbs searches for mark shapes, and each figure goes to the
 * first row, highest count first, whose boxes it crosses; leftovers go to row 0, the no-mark row.
 * Each list row carries a RecoNumbs.FindResult in its Tag, holding its boxes, claimed figures,
 * count and preview shapes. AllFigs is the shared working list and NowIndex the stepping cursor.
 * In group mode (OpIsGroup) only one row stays checked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Constants;
using MiviTro.Render;
using MiviTro.Serialize;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using WelmeDex;
namespace PelteDor.Recognise
{
	public class frmElectricRecognise : FormBase
	{
		//----------------------------------------------------------------------------
		//定义一些模块参数
		private ElectricRecognise pClass;
		private MiviTro.Professional.Control.MiviTroBaseControl vDraw;                            //当前绘图区

		//----------------------------------------------------------------------------
		//变量
		ArrayList originFigs = new ArrayList();
		/// <summary>
		/// Figures not yet claimed by any row. FindMarkFigure removes claimed ones, and
		/// GetNoMarkCol moves all the rest into row 0. When row 0 holds a FindResult, the list is
		/// therefore empty after a search.
		/// </summary>
		ArrayList AllFigs = new ArrayList();
		/// <summary>
		/// Index of the highlighted figure in the focused row's FindedLine, or in AllFigs for the
		/// no-mark stepping methods. -1 means no position yet; a selection change resets it.
		/// </summary>
		int NowIndex = -1;
		/// <summary>
		/// Finds mark shapes in the main document. It is built once with the title block from
		/// GetBKDoc, which may be null.
		/// </summary>
		RecoNumbs RecNumbs = null;
		/// <summary>
		/// Sample figure picked through btn_Sel. Both search buttons refuse to run while it is
		/// null.
		/// </summary>
		MiviTro.Professional.vdPrimaries.vdFigure SelFigType = null;//所选择的图元
		//----------------------------------------------------------------------------

		private System.Windows.Forms.TextBox txt_LineType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txt_ExtLenth;
        private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ProgressBar progressBar1;
        private MiviTro.Professional.Control.MiviTroBaseControl vdrawPic;
        private System.Windows.Forms.TextBox txt_Numb;
        private System.Windows.Forms.ListView lv_MarkNumb;
        private System.Windows.Forms.ColumnHeader MarkNumb;
        private System.Windows.Forms.ColumnHeader Mark;
        private System.Windows.Forms.CheckBox chk_All;
        private System.Windows.Forms.Label lb_fCount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comb_Height;
        private DevComponents.DotNetBar.ButtonX btn_Sel;
        private DevComponents.DotNetBar.ButtonX btn_Find;
        private DevComponents.DotNetBar.ButtonX btn_Last;
        private DevComponents.DotNetBar.ButtonX btn_Next;
        private DevComponents.DotNetBar.ButtonX btn_Single;
        private DevComponents.DotNetBar.ButtonX btn_All;
        private DevComponents.DotNetBar.ButtonX btn_SelZone;
        private DevComponents.DotNetBar.ButtonX btn_GetNumb;
        private DevComponents.DotNetBar.ButtonX btn_DelNumb;
        private DevComponents.DotNetBar.ButtonX btn_UpNumb;
        private System.ComponentModel.IContainer components = null;
		//--------------------------------------------------------------------
		//构造函数
		public frmElectricRecognise(ElectricRecognise cpClass, MiviTro.Professional.Control.MiviTroBaseControl Draw)
		{
			//赋值给模块
			pClass = cpClass;
			// The main drawing is held separately from vdrawPic, the small preview control on the
			// form.
			vDraw = Draw;
			//创建支撑
			InitializeComponent();
            //创建所属关系
            base.Owner = System.Windows.Forms.Application.OpenForms[0];
			clsIme.SetIme(this);
            base.Left = 280;
            base.Top = 130;
			//初始化预览区
            vdrawPic.EnsureDocument();
            vdrawPic.ActiveDocument.ShowUCSAxis = false;
			//创建查找模块
            MiviTro.Professional.vdFigures.vdInsert b = GetBKDoc();
            // Must run after InitializeComponent, because progressBar1 is handed to RecNumbs on
            // the next line.
            RecNumbs = new RecoNumbs(vDraw.ActiveDocument, b);
			RecNumbs.bar = progressBar1;
			//添加默认标记
			Init_LvMarkNumb();
			//线型个数清空
			lb_fCount.Text = "";
            // The module reports progress on the same bar as RecNumbs and this form.
            pClass.ProgressBar = progressBar1;
		}
        //得到标题块
        private MiviTro.Professional.vdFigures.vdInsert GetBKDoc() 
        {
            //得到标题块
            MiviTro.Professional.vdFigures.vdInsert titleBlock = null;
            // Only the entities of the active layout are searched.
            foreach (MiviTro.Professional.vdPrimaries.vdFigure item in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                if (item is MiviTro.Professional.vdFigures.vdInsert)
                {
                    titleBlock = (item as MiviTro.Professional.vdFigures.vdInsert);
                    // The first insert whose block is an external reference is used as the title
                    // block. Inserts without one are skipped, and null is returned if none is
                    // found.
                    if (titleBlock.Block == null || titleBlock.Block.ExternalReference == null) continue;
                    else return titleBlock;
                }
            }
            return null;
        }
		#region 识别执行函数
		//图纸直接识别
		private void ReplaceAll() 
        {
			// Set to true again at the start of each row, so unchecked rows and rows without a
			// FindResult never stop the batch. Only an AutoDraw rejection ends it.
			bool status = false;
			//开始记录事务
			vDraw.ActiveDocument.UndoHistory.PushEnable(true);

			// The whole batch is wrapped in one undo group, so a single undo reverts every redraw
			// made here. The "end" call below must run even when the loop breaks early.
			vDraw.ActiveDocument.CommandAction.Undo("begin");
			//处理每个行选中状态
			foreach (ListViewItem lvItem in lv_MarkNumb.Items)
			{
				bool isValidLv=false;
				// A checked row with an empty FindedLine keeps status true and is not coloured.
				status = true;
				//判断
				if (!lvItem.Checked) continue;
				//修改数据的数据
				RecoNumbs.FindResult fRuselt = lvItem.Tag as RecoNumbs.FindResult;
				if (fRuselt == null) continue;
				// Each figure is redrawn with the row's count. For example, every figure under a
				// row with count 3 gets AutoDraw(fig, 3).
				ArrayList shapList = fRuselt.FindedLine;
				int num = fRuselt.Numb;
				//处理每个查找到的图元
				progressBar1.Maximum = shapList.Count;
				progressBar1.Value = 0;
				progressBar1.Visible = true;
				foreach (MiviTro.Professional.vdPrimaries.vdFigure fig in shapList)
				{
                    // Stops at the first figure AutoDraw rejects. The outer loop then breaks too,
                    // so rows after the failing one are left untouched, while earlier rows stay
                    // drawn inside the same undo group.
                    status = pClass.AutoDraw(fig, num);
					if (!status) break;
					progressBar1.Value += 1;
					progressBar1.Update();
					isValidLv = true;
				}
				//设置数据的颜色
				if (isValidLv) lvItem.ForeColor = Color.Blue;
				if (!status) break;
			}
			vDraw.ActiveDocument.CommandAction.Undo("end");
			// Restores the undo recording state that was pushed before the group began.
			vDraw.ActiveDocument.UndoHistory.PopEnable();
			//重置图纸状态
			progressBar1.Visible = false;
			vDraw.ActiveDocument.Redraw(true);
		}
		//显示选择的图元
		private void ShowSelMark(MiviTro.Render.FigureStackItem[] fStackItem)
		{
			//初始化
            vdrawPic.ActiveDocument.New();
			//画图
			if (fStackItem != null)
			{
				foreach (MiviTro.Render.FigureStackItem item in fStackItem)
				{
                    // The preview holds copies that are moved by each stack item's matrix, so the
                    // figures in the main drawing are never changed. The copies are cloned against
                    // the main document.
                    MiviTro.Professional.vdPrimaries.vdFigure drawfigCopy = (MiviTro.Professional.vdPrimaries.vdFigure)(item.mFigure as MiviTro.Professional.vdPrimaries.vdFigure).Clone(vDraw.ActiveDocument);
					// Each stack item's matrix places its copy where the mark appears in the
					// drawing.
					drawfigCopy.Transformby(item.mMatrix); 
                    vdrawPic.ActiveDocument.ActionLayout.Entities.AddItem(drawfigCopy);
                    drawfigCopy.Update();
				}
			}
            vdrawPic.ActiveDocument.CommandAction.Zoom("E", null,null);
            // Widens the view by 20% after the zoom to extents, leaving a margin around the
            // preview.
            vdrawPic.ActiveDocument.ViewSize = vdrawPic.ActiveDocument.ViewSize * 1.2;
		}
		#endregion
		//--------------------------------------------------------------------
		//排序函数
		//进行比较排序 -1-2-8
		private ArrayList SortLvNumb()
		{
			// Row 0 is always the no-mark row from Init_LvMarkNumb, so the sort starts at row 1
			// and reads the count column.
			ArrayList numbList = new ArrayList();//按照按单项数组进行排序
			//得到进行排序的数组
			for (int i = 1; i < lv_MarkNumb.Items.Count; i++)
			{
				ListViewItem item = lv_MarkNumb.Items[i];
				// Column 1 holds the count as text. btn_UpNumb and btn_GetNumb keep it equal to
				// the row's Numb, and double.Parse below relies on it being numeric.
				string name = item.SubItems[1].Text;
				numbList.Add(name);
			}
			//排序
			ArrayList valueList = GetLvNumbSortIndex(numbList);
			return valueList;
		}
		//得到数组排序索引
		private ArrayList GetLvNumbSortIndex(ArrayList numbArray)
		{
			// Selection sort over the mark counts: each pass takes the first still-unused index,
			// then scans for the largest value not yet taken, so the result is in descending
			// order. With counts "2","8","4" the indexes come out 1,2,0.
			ArrayList indexList=new ArrayList();//得到排序数组
			ArrayList resultList=new ArrayList();
			//ListView中的indexs
			//开始排序
			string curVarity=numbArray[0].ToString();
			int curIndex=0;
			for (int i = 0; i < numbArray.Count; i++)
			{
				//查找未做的值
				for (int j = 0; j < numbArray.Count; j++)
				{
					//判断满足
					if (indexList.IndexOf(j) < 0)
					{
						// Starts each pass from the lowest unused index as the current candidate.
						curVarity=numbArray[j].ToString();
						curIndex=j;
						break;
					}
				}
				//查找最大值
				for (int j = 0; j < numbArray.Count; j++)
				{
					//取值
					string lvName=numbArray[j].ToString();
					int curListView=j;
					//按照这个是 num<curVariaty 降序排列
					if(double.Parse(lvName) >= double.Parse(curVarity))
					{
						//判断存在？
						if(indexList.IndexOf(curListView)<0)
						{
							curVarity=lvName;
							// Already-used indexes are skipped, so each index is taken once. After
							// n passes indexList holds every index exactly once.
							curIndex=curListView;
						}
					}
				}
				//保存记录
				indexList.Add(curIndex);
				//开始下一步循环
				curVarity=numbArray[0].ToString();
				curIndex=0;
			}
			//整理数组内容
			for (int i = 0; i < indexList.Count; i++)
			{
				// The indexes are shifted up by one because SortLvNumb skipped row 0 (the no-mark
				// row). The 1,2,0 of the earlier example become list rows 2,3,1.
				resultList.Add((int)indexList[i]+1);
			}
			return resultList;
		}
		//--------------------------------------------------------------------
		//得到有效的图元
		private void GetValidFigures(ArrayList lvIndex)
		{
			//创建纪录数组
			//如果之前判断过了，进行纪录
			for (int i = 0; i < lvIndex.Count; i++)
			{
				//取出LvName
				int curIndex=(int)lvIndex[i];
				//取lv项
				ListViewItem lv=lv_MarkNumb.Items[curIndex];
				// Rows are handled in descending count order, so rows with higher counts claim
				// shared figures first.
				RecoNumbs.FindResult lvRusult=(RecoNumbs.FindResult)lv.Tag;
				//识别有效项
				FindMarkFigure(ref lvRusult);
			}
			//得到没有识别出来的管线
			GetNoMarkCol();
		}
		//将没有识别出来的线归类到非标记里面
		private void GetNoMarkCol()
		{
			//进行判断
			RecoNumbs.FindResult lvNoName=lv_MarkNumb.Items[0].Tag as RecoNumbs.FindResult;
			// Without a FindResult on row 0 the leftover figures stay in AllFigs.
			if(lvNoName==null) return;
			//保存数据
			for (int j=AllFigs.Count-1;j>=0;j--)
			{    //提取图元
				MiviTro.Professional.vdPrimaries.vdFigure fig = (MiviTro.Professional.vdPrimaries.vdFigure)AllFigs[j];
				// Added in reverse order of AllFigs and appended to whatever row 0 already holds.
				// The search buttons clear the list first through ClearFindline.
				lvNoName.FindedLine.Add(fig);
				AllFigs.Remove(fig);
			}
		}
		//计算某个lv里面的图元
		private void FindMarkFigure(ref RecoNumbs.FindResult fResult)
		{
			//创建数组
			ArrayList curLvMark=fResult.Result;
			// A row with no boxes claims nothing, and its FindedLine stays as it was.
			if(curLvMark==null) return;
			//开始循环
			progressBar1.Maximum=AllFigs.Count;
			progressBar1.Value=0;
			progressBar1.Visible=true;
			// The loop runs backwards so that removing the matched figure from AllFigs does not
			// shift the indexes still to be visited.
			for (int i=AllFigs.Count-1;i>=0;i--)
			{
				//创建图元
				MiviTro.Professional.vdPrimaries.vdFigure curvdf=(MiviTro.Professional.vdPrimaries.vdFigure)AllFigs[i];
				//判断
				if(IsValidMark(curLvMark,curvdf))
				{
					// A figure is moved out of AllFigs as soon as one mark claims it. Marks with
					// higher counts are processed first, so they win any figure that falls inside
					// the boxes of several marks.
					fResult.FindedLine.Add(curvdf);
					AllFigs.Remove(curvdf);
				}
				//滚动条
				progressBar1.Value+=1;
				progressBar1.Update();
			}
			//影藏滚动条
			progressBar1.Visible=false;
		}
		//判断图元是否在框里面
        private bool IsValidMark(ArrayList MarkList, MiviTro.Professional.vdPrimaries.vdFigure curvdf)
        {
            bool mReturn = false;
            //创建一个矩形
            for (int i = 0; i < MarkList.Count; i++)
            {
                // The test rectangle is raised to the figure's own z. The intersection is tested
                // in 3D, so a box left at the mark's z would miss lines drawn at a different
                // elevation.
                MiviTro.Professional.vdFigures.vdRect curRect = new MiviTro.Professional.vdFigures.vdRect();
                //修改属性
                MiviTro.Geometry.Box cur=(MiviTro.Geometry.Box)MarkList[i];
                // The rectangle is built from the box's minimum corner and its width and height.
                curRect.InsertionPoint = cur.Min; 
                if (curvdf is MiviTro.Professional.vdFigures.vdLine) curRect.InsertionPoint.z = (curvdf as MiviTro.Professional.vdFigures.vdLine).StartPoint.z;
                else if (curvdf is MiviTro.Professional.vdFigures.vdPolyline) curRect.InsertionPoint.z = ((curvdf as MiviTro.Professional.vdFigures.vdPolyline).VertexList)[0].z;
                else if (curvdf is MiviTro.Professional.vdFigures.vdArc) curRect.InsertionPoint.z = (curvdf as MiviTro.Professional.vdFigures.vdArc).Center.z;
                else curRect.InsertionPoint.z = 0;
                curRect.Width = cur.Width;
                curRect.Height =cur.Height;
                curRect.Update();
                //判断是否相交
                MiviTro.Geometry.gPoints resultPoints=new MiviTro.Geometry.gPoints();
                // A figure counts as marked if it crosses the edge of any mark box. A figure lying
                // wholly inside a box without touching its outline produces no intersection
                // points.
                if (curvdf.IntersectWith(curRect, MiviTro.Professional.Constants.VdConstInters.VdIntOnBothOperands, resultPoints))
                {
                    mReturn = true; break;
                }
                curRect = null;
            }
            //返回
            return mReturn;
        }
		#region 事件函数
		//--------------------------------------------------------------------
		//事件函数
		//当输入完的时候，查找所有
		private void FindCol()
        {
            // Called only after a search filled originFigs. The check guards against a list
            // emptied in between.
            if (originFigs == null || originFigs.Count == 0) 
            {
                MessageBox.Show(this, "请提取线型！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Claimed figures from an earlier run become available again.
            AllFigs.Clear();
            //得到数据
            foreach (MiviTro.Professional.vdPrimaries.vdFigure mF in originFigs)
            {
                AllFigs.Add(mF);
            }
            //排序
            ArrayList IndexList = new ArrayList();
            // With only the no-mark row there is nothing to sort. SortLvNumb would fail on an
            // empty list, because GetLvNumbSortIndex reads element 0.
            if (lv_MarkNumb.Items.Count > 1)
            {
                //选择排序
                IndexList = SortLvNumb();
            }
            //开始查找
            progressBar1.Visible = true;
            // Runs the RecNumbs mark search with the bar visible, before figures are matched
            // against each row's boxes.
            RecNumbs.FindAllShapes();
            progressBar1.Visible = false;            
            //得到有效图元
            GetValidFigures(IndexList);
            MessageBox.Show(this,"查找结束！" , "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		//显示问题的区域
		private void SetRect()
		{
			//编列每个ListView下的项数
			foreach (ListViewItem item in lv_MarkNumb.Items)
			{
				//编列每个项的Rect
				ArrayList rects=(item.Tag as RecoNumbs.FindResult).Result;
				//编列每个图块
				if (rects != null)
				{
					// Each row's Tag must be a FindResult. A row with a null Result draws nothing.
					foreach (object rect in rects)
					{
						// A rectangle is drawn for each mark box found. Every row's Tag must be a
						// FindResult here.
						vDraw.ActiveDocument.CommandAction.CmdRect((rect as MiviTro.Geometry.Box).Min, (rect as MiviTro.Geometry.Box).Max);
					}
				}
			}
            // One redraw after all rectangles instead of one per rectangle.
            vDraw.ActiveDocument.Redraw(true);
		}
		//删除查找到的线
		private void ClearFindline()
		{
			//编列每个ListView下的owner项数
			foreach (ListViewItem item in lv_MarkNumb.Items)
			{
				//编列每个项的Rect
				RecoNumbs.FindResult lvName=item.Tag as RecoNumbs.FindResult;
				// Empties every row's figure list so a new search does not append to old results.
				// Each row needs a FindResult with a non-null FindedLine.
				lvName.FindedLine.Clear();
			}
		}
		//设定延长范围
		private void txt_ExtLenth_TextChanged(object sender, System.EventArgs e)
		{
			// Empty text is let through so the field can be cleared while typing.
			string str = txt_ExtLenth.Text;
			if (str == "") return;
			//判断是否为数字
			double mResult;
			if (!double.TryParse(str, out mResult))
			{
				// A non-numeric or negative extend length is reset to 500, which is also the
				// designer default.
				txt_ExtLenth.Text = "500";
				// Setting Text here raises this handler again. The new "500" parses and passes, so
				// the handler does not recurse further.
				MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				if (double.Parse(str) < 0)
				{
					txt_ExtLenth.Text = "500";
					MessageBox.Show("必须大于或等于０！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
		//设定数量
		private void txt_Numb_TextChanged(object sender, System.EventArgs e)
		{
			// MaxLength 4 limits the count to at most 9999.
			string str = txt_Numb.Text;
			if (str == "") return;
			//判断是否为整数
			//判断是否为数字
			int mResult;
			if (!int.TryParse(str, out mResult))
			{
				// Resetting to "2" re-enters this handler once with a valid value, the same as the
				// no-mark row's default.
				txt_Numb.Text = "2";
				MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// Zero is accepted even though the message says the value must be greater than 0.
				if (int.Parse(str) < 0)
				{
					txt_Numb.Text = "2";
					MessageBox.Show("必须大于０！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
		//关闭时清除所有
		private void frmElectricRecognise_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Removes whatever marking the module drew while the form was open.
			pClass.RemoveRect();
		}
		//查找很没有标记里面的上一个
		private void ToNoMarkLast()
		{
			//判断数组是否为空
			if (AllFigs == null) return;
			//判断数组内容
			if (AllFigs.Count == 0) return;
			//判断是否初始化
			if (NowIndex == -1) return;
			//做循环
			if (NowIndex == 0) NowIndex = AllFigs.Count - 1;
            else NowIndex -= 1;
			//显示高亮
            pClass.SetHighLight((MiviTro.Professional.vdPrimaries.vdFigure)AllFigs[NowIndex]);
            vDraw.Redraw();
			//判断是否到位，没有位置进行提示
			if (NowIndex == AllFigs.Count - 1)  MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information); 
		}
		//查找线上一个位置
		private void ToMarkLast()
		{
			//得到列表项
			ListViewItem item=lv_MarkNumb.FocusedItem;
			//进行判断
			if (item == null) return;
			//根据选择项我，进行练习
			RecoNumbs.FindResult curLvCol=(RecoNumbs.FindResult)item.Tag;
			//判断
			if(curLvCol.FindedLine==null)return;
			//判断
			if(curLvCol.FindedLine.Count==0)return;
			//判断是否初始化
			if(NowIndex==-1)
			{   //判断有没有输出
				// NowIndex is reset to -1 when the selection changes. Here it restarts at 0, so
				// the first step moves to the last figure, or on the Next side to the second.
				if(curLvCol.FindedLine.Count>0) NowIndex=0;
			}
			//确定退出条件
			//判断是否初始化
			if(NowIndex==-1) return;
			//做循环
			if(NowIndex==0) NowIndex=curLvCol.FindedLine.Count-1;
			else NowIndex-=1;
			//显示高亮
            pClass.SetHighLight((MiviTro.Professional.vdPrimaries.vdFigure)curLvCol.FindedLine[NowIndex]);
            // Redraws the main drawing so the highlight set by the module becomes visible.
            vDraw.Redraw();
			//判断是否到位，没有位置进行提示
			if(NowIndex==curLvCol.FindedLine.Count-1) MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information); 
		}
		//查找很没有标记里面的下一个
		private void ToNoMarkNext()
		{
			//判断数组是否为空
			if (AllFigs == null) return;
			//判断数组内容
			if (AllFigs.Count == 0) return;
			//判断是否初始化
			if (NowIndex == -1) return;
			//做循环
			if (NowIndex == AllFigs.Count - 1) NowIndex = 0;
            else NowIndex += 1;
			//显示高亮
            pClass.SetHighLight((MiviTro.Professional.vdPrimaries.vdFigure)AllFigs[NowIndex]);
            // Redraws the main drawing so the new highlight shows.
            vDraw.Redraw();
			//判断是否到位，没有位置进行提示
			if (NowIndex == AllFigs.Count - 1)  MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information); 
		}
		//查找线下一个位置
		private void ToMarkNext()
		{
			//得到列表项
			ListViewItem item=lv_MarkNumb.FocusedItem;
			//进行判断
			if (item == null) return;
			//根据选择项我，进行练习
			RecoNumbs.FindResult curLvCol=(RecoNumbs.FindResult)item.Tag;
			//判断
			if(curLvCol.FindedLine==null)return;
			//判断
			if(curLvCol.FindedLine.Count==0)return;
			//判断是否初始化
			if(NowIndex==-1)
			{   //判断有没有输出
				if(curLvCol.FindedLine.Count>0) NowIndex=0;
			}
			//确定退出条件
			//判断是否初始化
			if(NowIndex==-1) return;
			//做循环
			if(NowIndex==curLvCol.FindedLine.Count-1) NowIndex=0;
			else NowIndex+=1;
			//显示高亮
            pClass.SetHighLight((MiviTro.Professional.vdPrimaries.vdFigure)curLvCol.FindedLine[NowIndex]);
            vDraw.Redraw();
			//判断是否到位，没有位置进行提示
			if(NowIndex==curLvCol.FindedLine.Count-1) MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information); 
		}
		//单个识别
		private void SingleReplace() 
        {
			//判断标记
			ListViewItem lvNow=lv_MarkNumb.FocusedItem;
			// Works on the focused row, which may differ from the checked rows when not in group
			// mode.
			if (lvNow == null) return;
			if (!lvNow.Checked)
			{
				MessageBox.Show(this, "没有勾选不能做此操作！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information); return;
			}
			//修改数据的数据
			RecoNumbs.FindResult fRuselt = lv_MarkNumb.FocusedItem.Tag as RecoNumbs.FindResult;
			if (fRuselt == null) return;
			if (fRuselt.FindedLine == null || fRuselt.FindedLine.Count == 0) return;
			//判断项数
			try 
            {
				//修改样式
				MiviTro.Professional.vdPrimaries.vdFigure curFig= (MiviTro.Professional.vdPrimaries.vdFigure)fRuselt.FindedLine[NowIndex];
				int num = fRuselt.Numb;
                // Unlike ReplaceAll, this call opens no undo group.
                pClass.AutoDraw(curFig, num);
			}
			catch 
            {

			}
			// Runs whether or not the draw succeeded.
			vDraw.ActiveDocument.Redraw(true);
		}
		//控制鼠标滚轮
		private void vdrawPic_vdMouseWheel(System.Windows.Forms.MouseEventArgs e, ref bool cancel)
		{
			// Wheel zoom is cancelled so the preview keeps the framing chosen by ShowSelMark.
			cancel = true;
		}
		//创建默认项
        private void Init_LvMarkNumb()
        {
            // Row 0 is always this no-mark row. Other code finds it by index 0 or by this exact
            // text, so both must stay in sync.
            ListViewItem lvItem = lv_MarkNumb.Items.Add("【无标记】");
            lvItem.Checked = true;
            lvItem.SubItems.Add("2");
            RecoNumbs.FindResult fResult = new RecoNumbs.FindResult(null);
            // Numb is set to match the "2" shown in the count column.
            fResult.Numb = 2;
            lvItem.Tag = fResult;
        }
		//重置ListViewName
		private void ReSetMarkName()
		{
			//做循环
			if (lv_MarkNumb.Items.Count > 1)
			{
				// Renames rows 1..n after their position. For example, deleting 标记-1 of three
				// marks turns 标记-2 and 标记-3 into 标记-1 and 标记-2.
				for (int i = 1; i < lv_MarkNumb.Items.Count; i++)
				{
					//取值
					ListViewItem lvItem = lv_MarkNumb.Items[i];
					lvItem.Text = "标记-" + i.ToString();
				}
			}
			//修改选择项
			if (pClass.OpIsGroup)
			{
				// In group mode the last row is checked. Through lv_MarkNumb_ItemChecked it
				// becomes the only checked row.
				if (lv_MarkNumb.Items.Count > 0)
				   lv_MarkNumb.Items[lv_MarkNumb.Items.Count-1].Checked = true;
			}
		}
		//选择列表项改变
		private void lv_MarkNumb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//重置索引
			NowIndex=-1;
			//进行判断
			ListViewItem  ss= lv_MarkNumb.FocusedItem;
			if (ss == null)
			{
				lb_fCount.Text = "";
			}
			else 
            {
				//加载数据
				RecoNumbs.FindResult fRusult = (RecoNumbs.FindResult)ss.Tag;
				// Writing the count runs txt_Numb_TextChanged, which accepts any non-negative
				// integer.
				txt_Numb.Text = fRusult.Numb.ToString();
				//显示高亮模块
				ShowSelMark(fRusult.Modalshap);
				//更正显示
				if (fRusult.FindedLine != null && fRusult.FindedLine.Count > 0)
				{
					lb_fCount.Text = ss.Text + ":共" + fRusult.FindedLine.Count.ToString() + "条";
					// Stepping starts from the first claimed figure. Next then moves to index 1.
					NowIndex=0;
				}
				else
				{
					lb_fCount.Text =ss.Text + ":共" +"0" + "条";
				}
				//如果为互斥事件进行判断
				if (pClass.OpIsGroup)
				{
					// In group mode, focusing a row also makes it the only checked one.
					SetSelectedAll(false);
					ss.Checked = true;
				}
			}
		}
		//关闭全选项
		private void chk_All_CheckedChanged(object sender, System.EventArgs e)
		{
			// The check box mirrors onto every row, including the no-mark row.
			if (chk_All.Checked)
			{
				SetSelectedAll(true);
			}
			else
			{
				SetSelectedAll(false);
			}
		}
		//设置全选
		private void SetSelectedAll(bool b)
		{
			//编列每个项数
			for (int i = 0; i < lv_MarkNumb.Items.Count; i++)
			{
				ListViewItem t = lv_MarkNumb.Items[i];
				// In group mode, each change that raises ItemChecked is rewritten by
				// lv_MarkNumb_ItemChecked to leave that row as the only checked one. That is why
				// callers check their own row again afterwards.
				t.Checked = b;
			}
			lv_MarkNumb.Refresh();
		}
		//当窗口打开时
		private void frmElectricRecognise_Shown(object sender, System.EventArgs e)
		{
			if (pClass.OpIsGroup)
			{
				// Select-all cannot coexist with group mode's single checked row, so the box is
				// hidden.
				chk_All.Visible = false;
			}
		}
		//选择时间
		private void lv_MarkNumb_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			// Outside group mode, rows are checked and unchecked freely.
			if (pClass.OpIsGroup == false) return;
			//处理
			try 
            {
				//设定过滤
				lv_MarkNumb.ItemChecked -= new ItemCheckedEventHandler(lv_MarkNumb_ItemChecked);
				//判断
				for (int i = 0; i < lv_MarkNumb.Items.Count; i++)
				{
					ListViewItem lvItem = lv_MarkNumb.Items[i];
					lvItem.Checked = false;
				}
				// The toggled row ends checked even when the user unchecked it, so group mode
				// never has zero checked rows.
				e.Item.Checked = true;
				lv_MarkNumb.ItemChecked += new ItemCheckedEventHandler(lv_MarkNumb_ItemChecked);
			}
			catch 
            {

			}
		}
		//设定有色颜色
		private void ReSetLvColor()
		{
			//循环得道lv列表
			for (int i = 0; i < lv_MarkNumb.Items.Count; i++)
			{
				// Clears the blue colouring left by ReplaceAll.
				ListViewItem lvItem = lv_MarkNumb.Items[i];
				//设置颜色
				lvItem.ForeColor = Color.Black;
			}
		}
		//删除标记
		private void btn_DelNumb_Click(object sender, System.EventArgs e)
		{
			//取标记
			ListViewItem lv = lv_MarkNumb.FocusedItem;
			//判断
			if (lv==null) return;
			// The no-mark row is found by its text. Rows after a deleted one are renumbered by
			// ReSetMarkName.
			if (lv.Text == "【无标记】")
			{
				MessageBox.Show("不允许删除无标记行!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information); return;
			}
			//得到数据
			RecoNumbs.FindResult lvNoName=(RecoNumbs.FindResult)lv.Tag;
			//清空数据
			lvNoName = null;
			//删除行
			lv_MarkNumb.Items.Remove(lv);
			//重置索引
			ReSetMarkName();txt_Numb.Text = "";
			// Clears the preview, which still showed the deleted mark.
			vdrawPic.ActiveDocument.New();
		}
		//修改
		private void btn_UpNumb_Click(object sender, System.EventArgs e)
		{
			//判断
			if (txt_Numb.Text == "") return;
			//取标记
			ListViewItem lv = lv_MarkNumb.FocusedItem;
			//判断
			if (lv==null) return;
			//得到数据
			RecoNumbs.FindResult lvNoName=(RecoNumbs.FindResult)(lv.Tag);
			// txt_Numb only ever holds a non-negative integer or is empty, as enforced by
			// txt_Numb_TextChanged, so the parse succeeds here.
			lvNoName.Numb=int.Parse(txt_Numb.Text.Trim());
			// The column text is what SortLvNumb reads, so it must change together with Numb.
			lv.SubItems[1].Text=txt_Numb.Text.Trim();
		}
		//通用查找
		private void btn_Find_Click(object sender, System.EventArgs e)
		{
			//判断类型
			if (SelFigType == null)
			{
				MessageBox.Show(this, "请提取线型！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			//得到最新数据
			AllFigs.Clear();
			// Must run before the new search so rows do not keep figures from the previous one.
			ClearFindline();
			//设定参数
			pClass.PExtendlength = txt_ExtLenth.Text.Trim();
			//查询AllFigs
			progressBar1.Visible = true;
			// The bar is shown again after GetFigures instead of being hidden. FindCol hides it
			// after the shape search.
			originFigs = pClass.GetFigures(SelFigType);
			progressBar1.Visible = true;
			if (originFigs == null || originFigs.Count == 0)
			{
				// On an empty result the rows keep their cleared lists, and nothing is classified.
				return;
			}
			//查找闭合图形
			FindCol();
			//设定纪录
			ReSetLvColor();
			// Called with null arguments to refresh the count label and preview for the focused
			// row. The method uses neither argument.
			lv_MarkNumb_SelectedIndexChanged(null, null);
		}
		//上一个
		private void btn_Last_Click(object sender, System.EventArgs e)
		{
			//查找标记的
			ToMarkLast();
		}
		//下一个
		private void btn_Next_Click(object sender, System.EventArgs e)
		{
			//查找标记的
			ToMarkNext();
		}
		//单个识别
		private void btn_Single_Click(object sender, System.EventArgs e)
		{
			SingleReplace();
		}
		//一键识别
		private void btn_All_Click(object sender, System.EventArgs e)
		{
            //判读有没有选择type
            bool mHave = false;
            // At least one checked row is needed before the batch runs.
            foreach (ListViewItem item in lv_MarkNumb.Items)
            {
                if (item.Checked)
                {
                    mHave = true; break;
                }
            }
            if (!mHave)
            {
                MessageBox.Show(this, "没有勾选不能做此操作！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information); return;
            }
			//替换图元
			ReplaceAll();
		}
		//通过拾取框对话框选择表格，得到editBox的handle
		private void btn_Sel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//取信息
			MiviTro.Professional.vdPrimaries.vdFigure SelFig=null; //所选择的图元
            // The module lets the user pick a figure, and null means no pick.
            SelFig = pClass.GetFiguresType();
			if (SelFig == null) return;
			//提取信息
			string lineType = "";
			// Only sets the label text. The figure itself is kept in SelFigType.
			if (SelFig is MiviTro.Professional.vdFigures.vdLine)
			{
				lineType = "直线";
			}
			else if (SelFig is MiviTro.Professional.vdFigures.vdPolyline)
			{
				lineType = "多义线";
			}
			else if (SelFig is MiviTro.Professional.vdFigures.vdArc)
			{
				lineType = "弧";
			}
			else
			{
				lineType = "其他";
			}
			//显示类型
			txt_LineType.Text = lineType;
			//替换
			SelFigType = SelFig;
		}
		//区域查找
		private void btn_SelZone_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//判断类型
			if (SelFigType == null)
			{
                MessageBox.Show(this, "请提取线型！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			//得到最新数据
			AllFigs.Clear();
			ClearFindline();
			//设定参数
			pClass.PExtendlength = txt_ExtLenth.Text.Trim();
			//查询AllFigs
			originFigs = pClass.SelectZone(SelFigType);
			if (originFigs == null || originFigs.Count == 0)
			{
				return;
			}
			//查找闭合图形
			FindCol();
			//设定纪录
			ReSetLvColor();
			lv_MarkNumb_SelectedIndexChanged(null, null);
		}
		//提取根数
		private void btn_GetNumb_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//清空
			this.Visible = false;
			RecoNumbs.FindResult mNumb = RecNumbs.GetModalShape();
			this.Visible = true;
			if (mNumb == null) return;
			//显示图形
			ShowSelMark(mNumb.Modalshap);
			//判断是否为互斥事件
			if (!pClass.OpIsGroup)
			{
				//跳出对话框,并设置根数
				PelteDor.Story.frmEditNumb frmNumb = new PelteDor.Story.frmEditNumb();
				// The count dialog opens above and to the left of the cursor.
				frmNumb.Top = System.Windows.Forms.Cursor.Position.Y - frmNumb.Height;
				frmNumb.Left = System.Windows.Forms.Cursor.Position.X - frmNumb.Width;
				// The dialog starts with the count RecNumbs found.
				frmNumb.PNumb = mNumb.Numb.ToString();
				//判断，根数是否修改
				if (frmNumb.ShowDialog() == DialogResult.OK)
				{
					// The confirmed count replaces the found one. On cancel no row is added, and
					// the mark is dropped.
					mNumb.Numb = int.Parse(frmNumb.PNumb);
					//添加到lvNumb里面
					int curNumb = lv_MarkNumb.Items.Count;
					// The name uses the row count before adding. With rows 0 to 2 present, the new
					// row is 标记-3 at index 3, matching ReSetMarkName.
					ListViewItem lvItem = lv_MarkNumb.Items.Add("标记-" + curNumb.ToString());
					lvItem.Checked = true;
					lvItem.SubItems.Add(mNumb.Numb.ToString());
					lvItem.Tag = mNumb;
				}
				//如果选择ok就修改根数
				frmNumb.Dispose();
			}
			else
			{
				//跳出对话框,并设置根数
				int curNumb = lv_MarkNumb.Items.Count;
				ListViewItem lvItem = lv_MarkNumb.Items.Add("标记-" + curNumb.ToString());
				lvItem.SubItems.Add(mNumb.Numb.ToString());
				lvItem.Tag = mNumb;
				// In group mode the new mark becomes the only checked row.
				SetSelectedAll(false);
				lvItem.Checked = true;
			}
		}
        //修改高度
        private void comb_Height_TextChanged(object sender, EventArgs e)
        {
            // Same validation as the extend length, with 2500 as the fallback value.
            string str = comb_Height.Text;
            if (str == "") return;
            //判断是否为数字
            double mResult;
            if (!double.TryParse(str, out mResult))
            {
                comb_Height.Text = "2500";
                MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (double.Parse(str) < 0)
                {
                    comb_Height.Text = "2500";
                    MessageBox.Show("必须大于或等于０！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // This is written on every change, including the corrected value after a reset to
            // 2500.
            pClass.Zvalue = comb_Height.Text;
        }
		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes only the container's components. The base class handles the rest.
			if(disposing&&components!=null)

			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// Lays out the controls and wires the handlers. btn_Sel, btn_SelZone and btn_GetNumb react
		/// to MouseDown, while the other buttons react to Click.
		/// </summary>
		private void InitializeComponent()
		{
            this.txt_LineType = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_ExtLenth = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btn_UpNumb = new DevComponents.DotNetBar.ButtonX();
            this.btn_GetNumb = new DevComponents.DotNetBar.ButtonX();
            this.btn_DelNumb = new DevComponents.DotNetBar.ButtonX();
            this.lb_fCount = new System.Windows.Forms.Label();
            this.chk_All = new System.Windows.Forms.CheckBox();
            this.lv_MarkNumb = new System.Windows.Forms.ListView();
            this.Mark = new System.Windows.Forms.ColumnHeader();
            this.MarkNumb = new System.Windows.Forms.ColumnHeader();
            this.txt_Numb = new System.Windows.Forms.TextBox();
            this.vdrawPic = new MiviTro.Professional.Control.MiviTroBaseControl();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.comb_Height = new System.Windows.Forms.ComboBox();
            this.btn_Sel = new DevComponents.DotNetBar.ButtonX();
            this.btn_Find = new DevComponents.DotNetBar.ButtonX();
            this.btn_Last = new DevComponents.DotNetBar.ButtonX();
            this.btn_Next = new DevComponents.DotNetBar.ButtonX();
            this.btn_Single = new DevComponents.DotNetBar.ButtonX();
            this.btn_All = new DevComponents.DotNetBar.ButtonX();
            this.btn_SelZone = new DevComponents.DotNetBar.ButtonX();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // txt_LineType
            // 
            this.txt_LineType.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txt_LineType.Location = new System.Drawing.Point(68, 9);
            this.txt_LineType.Name = "txt_LineType";
            this.txt_LineType.ReadOnly = true;
            this.txt_LineType.Size = new System.Drawing.Size(155, 21);
            this.txt_LineType.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "线型名称";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "延长范围";
            // 
            // txt_ExtLenth
            // 
            this.txt_ExtLenth.Location = new System.Drawing.Point(69, 36);
            this.txt_ExtLenth.MaxLength = 6;
            this.txt_ExtLenth.Name = "txt_ExtLenth";
            this.txt_ExtLenth.Size = new System.Drawing.Size(45, 21);
            this.txt_ExtLenth.TabIndex = 12;
            this.txt_ExtLenth.Text = "500";
            this.txt_ExtLenth.TextChanged += new System.EventHandler(this.txt_ExtLenth_TextChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btn_UpNumb);
            this.groupBox3.Controls.Add(this.btn_GetNumb);
            this.groupBox3.Controls.Add(this.btn_DelNumb);
            this.groupBox3.Controls.Add(this.lb_fCount);
            this.groupBox3.Controls.Add(this.chk_All);
            this.groupBox3.Controls.Add(this.lv_MarkNumb);
            this.groupBox3.Controls.Add(this.txt_Numb);
            this.groupBox3.Controls.Add(this.vdrawPic);
            this.groupBox3.Location = new System.Drawing.Point(5, 58);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(240, 144);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "标记列表";
            // 
            // btn_UpNumb
            // 
            this.btn_UpNumb.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_UpNumb.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_UpNumb.Location = new System.Drawing.Point(70, 103);
            this.btn_UpNumb.Name = "btn_UpNumb";
            this.btn_UpNumb.Size = new System.Drawing.Size(61, 23);
            this.btn_UpNumb.TabIndex = 39;
            this.btn_UpNumb.Text = "修改根数";
            this.btn_UpNumb.Click += new System.EventHandler(this.btn_UpNumb_Click);
            // 
            // btn_GetNumb
            // 
            this.btn_GetNumb.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_GetNumb.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_GetNumb.Location = new System.Drawing.Point(169, 15);
            this.btn_GetNumb.Name = "btn_GetNumb";
            this.btn_GetNumb.Size = new System.Drawing.Size(65, 23);
            this.btn_GetNumb.TabIndex = 38;
            this.btn_GetNumb.Text = "提取根数";
            this.btn_GetNumb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_GetNumb_MouseDown);
            // 
            // btn_DelNumb
            // 
            this.btn_DelNumb.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_DelNumb.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_DelNumb.Location = new System.Drawing.Point(7, 103);
            this.btn_DelNumb.Name = "btn_DelNumb";
            this.btn_DelNumb.Size = new System.Drawing.Size(61, 23);
            this.btn_DelNumb.TabIndex = 38;
            this.btn_DelNumb.Text = "删除标记";
            this.btn_DelNumb.Click += new System.EventHandler(this.btn_DelNumb_Click);
            // 
            // lb_fCount
            // 
            this.lb_fCount.AutoSize = true;
            this.lb_fCount.ForeColor = System.Drawing.Color.Red;
            this.lb_fCount.Location = new System.Drawing.Point(8, 128);
            this.lb_fCount.Name = "lb_fCount";
            this.lb_fCount.Size = new System.Drawing.Size(41, 12);
            this.lb_fCount.TabIndex = 43;
            this.lb_fCount.Text = "label5";
            // 
            // chk_All
            // 
            this.chk_All.AutoSize = true;
            this.chk_All.Location = new System.Drawing.Point(167, 106);
            this.chk_All.Name = "chk_All";
            this.chk_All.Size = new System.Drawing.Size(72, 16);
            this.chk_All.TabIndex = 23;
            this.chk_All.Text = "标记全选";
            this.chk_All.UseVisualStyleBackColor = true;
            this.chk_All.CheckedChanged += new System.EventHandler(this.chk_All_CheckedChanged);
            // 
            // lv_MarkNumb
            // 
            this.lv_MarkNumb.CheckBoxes = true;
            this.lv_MarkNumb.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Mark,
            this.MarkNumb});
            this.lv_MarkNumb.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lv_MarkNumb.FullRowSelect = true;
            this.lv_MarkNumb.HideSelection = false;
            this.lv_MarkNumb.Location = new System.Drawing.Point(8, 15);
            this.lv_MarkNumb.Name = "lv_MarkNumb";
            this.lv_MarkNumb.Size = new System.Drawing.Size(157, 86);
            this.lv_MarkNumb.TabIndex = 22;
            this.lv_MarkNumb.UseCompatibleStateImageBehavior = false;
            this.lv_MarkNumb.View = System.Windows.Forms.View.Details;
            this.lv_MarkNumb.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lv_MarkNumb_ItemChecked);
            this.lv_MarkNumb.SelectedIndexChanged += new System.EventHandler(this.lv_MarkNumb_SelectedIndexChanged);
            // 
            // Mark
            // 
            this.Mark.Text = "说明";
            this.Mark.Width = 101;
            // 
            // MarkNumb
            // 
            this.MarkNumb.Text = "根数";
            this.MarkNumb.Width = 47;
            // 
            // txt_Numb
            // 
            this.txt_Numb.Location = new System.Drawing.Point(133, 104);
            this.txt_Numb.MaxLength = 4;
            this.txt_Numb.Name = "txt_Numb";
            this.txt_Numb.Size = new System.Drawing.Size(31, 21);
            this.txt_Numb.TabIndex = 42;
            this.txt_Numb.TextChanged += new System.EventHandler(this.txt_Numb_TextChanged);
            // 
            // vdrawPic
            // 
            this.vdrawPic.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.vdrawPic.AllowDrop = true;
            this.vdrawPic.Cursor = System.Windows.Forms.Cursors.Default;
            this.vdrawPic.DisableFenberelDxf = false;
            this.vdrawPic.EnableAutoGripOn = true;
            this.vdrawPic.Location = new System.Drawing.Point(170, 44);
            this.vdrawPic.Name = "vdrawPic";
            this.vdrawPic.Size = new System.Drawing.Size(62, 51);
            this.vdrawPic.TabIndex = 40;
            this.vdrawPic.vdMouseWheel += new MiviTro.Professional.Control.MouseWheelEventHandler(this.vdrawPic_vdMouseWheel);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(5, 206);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(308, 11);
            this.progressBar1.TabIndex = 18;
            this.progressBar1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(136, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 30;
            this.label2.Text = "标高";
            // 
            // comb_Height
            // 
            this.comb_Height.FormattingEnabled = true;
            this.comb_Height.Items.AddRange(new object[] {
            "0",
            "2500",
            "3000"});
            this.comb_Height.Location = new System.Drawing.Point(173, 37);
            this.comb_Height.Name = "comb_Height";
            this.comb_Height.Size = new System.Drawing.Size(63, 20);
            this.comb_Height.TabIndex = 29;
            this.comb_Height.Text = "2500";
            this.comb_Height.TextChanged += new System.EventHandler(this.comb_Height_TextChanged);
            // 
            // btn_Sel
            // 
            this.btn_Sel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Sel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Sel.Location = new System.Drawing.Point(248, 8);
            this.btn_Sel.Name = "btn_Sel";
            this.btn_Sel.Size = new System.Drawing.Size(65, 23);
            this.btn_Sel.TabIndex = 31;
            this.btn_Sel.Text = "提取线型";
            this.btn_Sel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Sel_MouseDown);
            // 
            // btn_Find
            // 
            this.btn_Find.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Find.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Find.Location = new System.Drawing.Point(248, 65);
            this.btn_Find.Name = "btn_Find";
            this.btn_Find.Size = new System.Drawing.Size(65, 23);
            this.btn_Find.TabIndex = 32;
            this.btn_Find.Text = "全部查找";
            this.btn_Find.Click += new System.EventHandler(this.btn_Find_Click);
            // 
            // btn_Last
            // 
            this.btn_Last.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Last.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Last.Location = new System.Drawing.Point(248, 93);
            this.btn_Last.Name = "btn_Last";
            this.btn_Last.Size = new System.Drawing.Size(65, 23);
            this.btn_Last.TabIndex = 33;
            this.btn_Last.Text = "上一处";
            this.btn_Last.Click += new System.EventHandler(this.btn_Last_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Next.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Next.Location = new System.Drawing.Point(248, 121);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(65, 23);
            this.btn_Next.TabIndex = 34;
            this.btn_Next.Text = "下一处";
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // btn_Single
            // 
            this.btn_Single.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Single.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Single.Location = new System.Drawing.Point(248, 150);
            this.btn_Single.Name = "btn_Single";
            this.btn_Single.Size = new System.Drawing.Size(65, 23);
            this.btn_Single.TabIndex = 35;
            this.btn_Single.Text = "单个识别";
            this.btn_Single.Click += new System.EventHandler(this.btn_Single_Click);
            // 
            // btn_All
            // 
            this.btn_All.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_All.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_All.Location = new System.Drawing.Point(248, 178);
            this.btn_All.Name = "btn_All";
            this.btn_All.Size = new System.Drawing.Size(65, 23);
            this.btn_All.TabIndex = 36;
            this.btn_All.Text = "全部识别";
            this.btn_All.Click += new System.EventHandler(this.btn_All_Click);
            // 
            // btn_SelZone
            // 
            this.btn_SelZone.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelZone.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_SelZone.Location = new System.Drawing.Point(248, 36);
            this.btn_SelZone.Name = "btn_SelZone";
            this.btn_SelZone.Size = new System.Drawing.Size(65, 23);
            this.btn_SelZone.TabIndex = 37;
            this.btn_SelZone.Text = "区域查找";
            this.btn_SelZone.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SelZone_MouseDown);
            // 
            // frmElectricRecognise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(317, 217);
            this.Controls.Add(this.btn_SelZone);
            this.Controls.Add(this.btn_All);
            this.Controls.Add(this.btn_Single);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Last);
            this.Controls.Add(this.btn_Find);
            this.Controls.Add(this.btn_Sel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comb_Height);
            this.Controls.Add(this.txt_ExtLenth);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_LineType);
            this.Controls.Add(this.groupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmElectricRecognise";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "管线识别";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.frmElectricRecognise_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmElectricRecognise_FormClosed);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.txt_LineType, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.txt_ExtLenth, 0);
            this.Controls.SetChildIndex(this.comb_Height, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.btn_Sel, 0);
            this.Controls.SetChildIndex(this.btn_Find, 0);
            this.Controls.SetChildIndex(this.btn_Last, 0);
            this.Controls.SetChildIndex(this.btn_Next, 0);
            this.Controls.SetChildIndex(this.btn_Single, 0);
            this.Controls.SetChildIndex(this.btn_All, 0);
            this.Controls.SetChildIndex(this.btn_SelZone, 0);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}
}

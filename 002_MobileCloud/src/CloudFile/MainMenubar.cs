/*
 * Hosts a toolbar whose left cell shows one sub-menu control at a time and whose right cell holds
 * icon buttons, along with pop-up menus for the sort key, sort direction and view mode. The host
 * calls SetMenuByActionType with an action code, which picks a sub-menu through ChangeMenu and a
 * button set through RightButtonShowSetting. Both index into menuList and rightButtonList, which
 * Init fills, so the order of those lists is what the numeric indices and mask strings refer to.
 * Clicks are turned into integer action codes and passed to Program.MainController.DoAction; sort
 * clicks also pass "asc" or "desc". The sort menu always keeps exactly one key checked, and the
 * direction items are kept as an exclusive pair.
 */
using MobileCloud.Cooperation;
using MobileCloud.EnterpriseLibrary;
using MobileCloud.Group;
using MobileCloud.Notice;
using MobileCloud.Recycle;
using MobileCloud.SyncFile;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.Text;


namespace MobileCloud.CloudFile
{
  public partial class MainMenubar : UserControl
  {
    /// <summary>
    /// The constructor calls its steps in a fixed order. Init has to run before ChangeMenu(-1),
    /// because ChangeMenu only hides controls that are already in menuList. ChangeMenu(-1) starts
    /// the control with every sub-menu hidden. AddListener then attaches the handlers and
    /// action-code Tags that the sort and view handlers unbox.
    /// </summary>
    public MainMenubar()
    {
      InitializeComponent();

      Init();
      ChangeMenu(-1);
      AddListener();
    }

    private void Init()
    {
      // The position of each control here is the index ChangeMenu expects: 0 cloud center, 1
      // share, 2 group, 3 recycle, 4 safe box, 5 sync, 6 FFT, 7 file link, 8 notice, 9 backup, 10
      // cooperation, 11 CpFiles, 12 EpLibFile, 13 audit, 14 Recieve, 15 ReceiveFile.
      menuList.Add(this.menuCloudCenter);
      menuList.Add(this.menuShare);
      menuList.Add(this.menuGroup);
      menuList.Add(this.menuRecycle);
      menuList.Add(this.menuSafeBox);
      menuList.Add(this.menuSyncFile);
      menuList.Add(this.menuFFT);
      menuList.Add(this.menuFileLink);
      menuList.Add(this.menuNotice);
      menuList.Add(this.menuBackup);
      menuList.Add(this.menuCooperation);
      menuList.Add(this.menuCpFiles);
      menuList.Add(this.menuEpLibFile);
      menuList.Add(this.menuAudit);
      menuList.Add(this.menuRecieve);
      menuList.Add(this.menuReceiveFile);
      // The position of each button here is its character in a visibility mask: 0 show_type, 1
      // sort, 2 fileview, 3 DeleteNotice, 4 Attachment, 5 NewCooperation, 6 Audit. btnShowSet,
      // btnStarFiles and btnEplibSearchFile are not in this list, so they are shown or hidden
      // separately.
      rightButtonList.Add(this.btn_show_type);
      rightButtonList.Add(this.btn_sort);
      rightButtonList.Add(this.btn_fileview);
      rightButtonList.Add(this.btnDeleteNotice);
      rightButtonList.Add(this.btnAttachment);
      rightButtonList.Add(this.btnNewCooperation);
      rightButtonList.Add(this.btnAudit);
    }

    /// <summary>
    /// 设置排序类型
    /// </summary>
    /// <param name="sortType"></param>
    public void SetsortType(string sortType)
    {
      // The match is exact and case-sensitive. The string "action_sort_time" selects the mtime
      // item. Any other string leaves the current checks as they are.
      if (sortType == "action_sort_filename")
      {
        this.singleCheck(this.action_sort_filename);
      }
      else if (sortType == "action_sort_time")
      {
        this.singleCheck(this.action_sort_mtime);
      }
      else if (sortType == "action_sort_fileType")
      {
        this.singleCheck(this.action_sort_fileType);
      }
      else if (sortType == "action_sort_size")
      {
        this.singleCheck(this.action_sort_size);
      }
    }
    /// <summary>
    /// 设置排序增减
    /// </summary>
    /// <param name="sortOrder"></param>
    public void SetsortOrder(int sortOrder)
    {
      // Only 1 means ascending. Any other value, including 0 and 2, checks descending.
      if (sortOrder == 1)
      {
        this.action_asc.Checked = true;
        this.action_dec.Checked = false;
      }
      else
      {
        this.action_dec.Checked = true;
        this.action_asc.Checked = false;
      }
    }

    /// <summary>
    /// 获取排序类型
    /// </summary>
    /// <returns></returns>
    public int GetsortType()
    {
      // Returns 1 for name, 2 for time, 3 for type and 4 for size. These are not the 66–69 codes
      // the Tags hold. Since singleCheck keeps exactly one key checked, the fallback of 1 is only
      // used if no key is checked.
      int sortType = 1;
      if (this.action_sort_filename.Checked)
      {
        sortType = 1;
      }
      else if (this.action_sort_mtime.Checked)
      {
        sortType = 2;
      }
      else if (this.action_sort_fileType.Checked)
      {
        sortType = 3;
      }
      else if (this.action_sort_size.Checked)
      {
        sortType = 4;
      }
      return sortType;
    }
    /// <summary>
    /// 获取排序增减(默认是升序)
    /// </summary>
    /// <returns></returns>
    public int GetSortOrder()
    {
      // Returns 1 for ascending and 2 for descending, falling back to 1 if neither item is
      // checked.
      int sortOrder = 1;
      if (this.action_asc.Checked)
      {
        sortOrder = 1;
      }
      else if (this.action_dec.Checked)
      {
        sortOrder = 2;
      }
      return sortOrder;
    }

    public void SetMenuByActionType(int actionType, bool isTop = false)
    {
      // Each case chooses a sub-menu index (see Init) and a right-button layout. Codes that no
      // case lists fall to default and change nothing. Where a case sets a button directly, such
      // as btnShowSet or btnStarFiles, it does so after the mask call, because
      // RightButtonShowSetting hides those buttons every time it runs.
      switch (actionType)
      {
        case 78:
        case 79:
        case 106:
          ChangeMenu(0);
          // When Program.ISSIMVERSION is set, different setting strings are passed to the
          // cloud-center menu.
          if (Program.ISSIMVERSION)
          {
            this.menuCloudCenter.ShowSetting("111101111");
            this.menuCloudCenter.PopmenuShowSetting("11111111011111");
          }
          else
          {
            this.menuCloudCenter.ShowSetting("111111111");
            this.menuCloudCenter.PopmenuShowSetting("11111111111111");
          }
          rightPanel.Visible = true;
          SetRightPanelShowStatus(1);
          SetShowType();
          break;
        case 81:
        case 107:
          ChangeMenu(1);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(5);
          // SetRightPanelShowStatus(5) leaves only btn_fileview visible and hides btnShowSet. This
          // line shows btnShowSet again afterwards.
          this.btnShowSet.Visible = true;
          break;
        case 120:
          // In this case and in 185, the cloud-center menu gets the same pair of setting strings.
          // Here the right panel uses layout 4 (sort and fileview); case 185 uses layout 1.
          this.menuCloudCenter.PopmenuShowSetting("11111111000011");
          ChangeMenu(0);
          this.menuCloudCenter.ShowSetting("111100001");
          rightPanel.Visible = true;
          SetRightPanelShowStatus(4);
          break;
        case 80:
          {
            //切换到云盘的时候
            ChangeMenu(0);
            if (Program.ISSIMVERSION)
            {
              this.menuCloudCenter.PopmenuShowSetting("11111111011111");
              this.menuCloudCenter.ShowSetting("010101111");
            }
            else
            {
              this.menuCloudCenter.ShowSetting("010111111");
              this.menuCloudCenter.PopmenuShowSetting("11111111111111");
            }

            rightPanel.Visible = true;
            SetRightPanelShowStatus(1);
            SetShowType();
          }
          break;
        case 87:
        case 152:
          ChangeMenu(2);
          // Both group cases show the group sub-menu and hide the whole right panel. They differ
          // only in the setting string given to menuGroup.
          this.menuGroup.ShowSetting("11110");
          rightPanel.Visible = false;
          break;
        case 153:
          ChangeMenu(2);
          this.menuGroup.ShowSetting("01001");
          rightPanel.Visible = false;
          break;
        case 90:
          ChangeMenu(3);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(4);
          break;
        case 82:
          ChangeMenu(-1);
          rightPanel.Visible = false;
          break;
        case 83:
          ChangeMenu(4);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(1);
          // Cases 83 and 84 are the same except for the flag passed to SetSafeMenuStatus.
          this.menuSafeBox.SetSafeMenuStatus(false);
          SetShowType();
          break;
        case 84:
          ChangeMenu(4);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(1);
          this.menuSafeBox.SetSafeMenuStatus(true);
          SetShowType();
          break;
        case 89:
          ChangeMenu(5);
          rightPanel.Visible = false;
          break;
        case 85:
        case 101:
          ChangeMenu(6);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(4);
          break;
        case 185:
          ChangeMenu(0);
          this.menuCloudCenter.ShowSetting("111100001");
          this.menuCloudCenter.PopmenuShowSetting("11111111000011");
          rightPanel.Visible = true;
          SetRightPanelShowStatus(1);
          // Layout 1 shows show_type, sort and fileview. This line then hides show_type, so only
          // sort and fileview remain.
          this.btn_show_type.Visible = false;
          break;
        case 86:
        case 100:
          ChangeMenu(7);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(4);

          break;
        case 88:
        case 91:
        case 93:
        case 94:
          ChangeMenu(8);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(0);
          break;
        case 193:
          ChangeMenu(-1);
          // The panel becomes visible, but no mask is applied here, so the buttons keep whatever
          // visibility the previous call left them with.
          rightPanel.Visible = true;
          break;
        case 95:
          ChangeMenu(9);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(4);
          break;
        case 96:
        case 97:
          ChangeMenu(10);
          rightPanel.Visible = true;
          // "0000010" shows only btnNewCooperation (index 5).
          RightButtonShowSetting("0000010");
          break;
        case 98:
          ChangeMenu(10);
          rightPanel.Visible = false;
          RightButtonShowSetting("0000000");
          break;
        case 99:
        case 262:
          {
            ChangeMenu(-1);
            rightPanel.Visible = true;
            // "0000001" shows only btnAudit. Clearing isOutlibView makes the next btnAudit click
            // dispatch 252. btnStarFiles has to be shown after the mask call, because that call
            // hides it.
            RightButtonShowSetting("0000001");
            this.isOutlibView = false;
            this.btnAudit.Text = "出库审核";
            this.btnAudit.Image = MobileCloud.Properties.Resources.chukushenhe;
            this.btnStarFiles.Visible = true;
          }
          break;
        case 102:
          ChangeMenu(14);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(4);
          break;
        case 103:
          ChangeMenu(15);
          rightPanel.Visible = true;
          SetRightPanelShowStatus(4);
          break;
        case 215:
          ChangeMenu(-1);
          rightPanel.Visible = false;
          break;
        case 239:
          ChangeMenu(11);
          rightPanel.Visible = false;
          RightButtonShowSetting("0000000");
          break;
        case 248:
          ChangeMenu(12);
          rightPanel.Visible = true;
          RightButtonShowSetting("0110000");
          break;
        case 252:
          ChangeMenu(13);
          rightPanel.Visible = true;
          RightButtonShowSetting("0000001");
          // This case and case 99/262 set the same button in opposite ways. Here isOutlibView is
          // set, so btnAudit's next click dispatches 99, and its text and image now lead back to
          // the library list.
          this.isOutlibView = true;
          this.btnAudit.Text = "浏览文库";
          this.btnAudit.Image = MobileCloud.Properties.Resources.wenkuliebiao;
          break;
        default:
          break;

      }
    }
    /// <summary>
    /// 右边按钮显示控制
    /// </summary>
    /// <param name="permisson"></param>
    public void RightButtonShowSetting(string permisson = "1111111")
    {
      // Each button in rightButtonList is first made visible, then hidden if its character is "0".
      // Any other character shows it. If the mask is shorter than the list, the remaining buttons
      // stay visible. For example, "0110000" shows only btn_sort and btn_fileview, and the default
      // "1111111" shows all seven. The mask must not be null, because its Length is read.
      int _index = 0;
      foreach (Control ctr in rightButtonList)
      {
        ctr.Visible = true;
        if (_index < permisson.Length && permisson.Substring(_index, 1).Equals("0"))
        {
          ctr.Visible = false;
        }
        _index++;
      }
      // These three buttons are outside rightButtonList, so every call hides them. Callers that
      // want one visible set it again afterwards.
      this.btnShowSet.Visible = false;
      this.btnStarFiles.Visible = false;
      btnEplibSearchFile.Visible = false;
    }

    private void ChangeMenu(int selectIndex)
    {
      // Every sub-menu is hidden first so that only one is ever visible. A negative index leaves
      // all of them hidden. An index of 16 or more throws ArgumentOutOfRangeException from the
      // list.
      foreach (Control ctr in menuList)
      {
        ctr.Visible = false;
      }
      if (selectIndex >= 0)
      {
        var uc = menuList[selectIndex];
        uc.Visible = true;
        // Docking to Fill makes the chosen sub-menu fill panel1 whatever its designer location and
        // size.
        uc.Dock = DockStyle.Fill;
      }
    }

    /// <summary>
    /// 执行action
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void toolStripMenuItem_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem mi = sender as ToolStripMenuItem;

      // The Tag is unboxed as an int, so it must be one of the int codes 70–73 that AddListener
      // assigns.
      Program.MainController.DoAction((int)mi.Tag, null);
    }

    /// <summary>
    /// 执行action
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void toolStripMenuSortItem_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem mi = sender as ToolStripMenuItem;
      // Checked still holds the state from before the click. Clicking the key that is already
      // active reverses the direction, while clicking a different key keeps the current direction.
      // For example, if the list is sorted by name ascending, clicking name sends (66, "desc") and
      // checks dec. Clicking size after that sends (67, "desc").
      if (mi.Checked)
      {
        if (this.action_dec.Checked)
        {
          Program.MainController.DoAction((Int32)mi.Tag, new object[] { "asc" });
          this.action_asc.Checked = true;
          this.action_dec.Checked = false;
        }
        else
        {
          Program.MainController.DoAction((Int32)mi.Tag, new object[] { "desc" });
          this.action_dec.Checked = true;
          this.action_asc.Checked = false;
        }

      }
      else
      {
        if (this.action_dec.Checked)
        {
          Program.MainController.DoAction((Int32)mi.Tag, new object[] { "desc" });
        }
        else
        {
          Program.MainController.DoAction((Int32)mi.Tag, new object[] { "asc" });
        }
      }
      // This runs after the dispatch, so the Checked test above saw the old key. Afterwards the
      // clicked key is the only one checked.
      this.singleCheck(sender);


    }
    #region 事件监听
    public void AddListener()
    {
      // The Tags are the action codes the click handlers unbox. View modes are 70 super, 71 big,
      // 72 normal and 73 details. Sort keys are 66 name, 67 size, 68 type and 69 time, which is
      // also what getSortTag returns for each key.
      action_big_icon.Click += new EventHandler(toolStripMenuItem_Click);
      action_big_icon.Tag = 71;
      action_details.Click += new EventHandler(toolStripMenuItem_Click);
      action_details.Tag = 73;
      action_super_icon.Click += new EventHandler(toolStripMenuItem_Click);
      action_super_icon.Tag = 70;
      action_normal_icon.Click += new EventHandler(toolStripMenuItem_Click);
      action_normal_icon.Tag = 72;

      action_sort_fileType.Click += new EventHandler(toolStripMenuSortItem_Click);
      action_sort_fileType.Tag = 68;
      action_sort_size.Click += new EventHandler(toolStripMenuSortItem_Click);
      action_sort_size.Tag = 67;
      action_sort_mtime.Click += new EventHandler(toolStripMenuSortItem_Click);
      action_sort_mtime.Tag = 69;
      action_sort_filename.Click += new EventHandler(toolStripMenuSortItem_Click);
      action_sort_filename.Tag = 66;



    }
    #endregion
    /// <summary>
    /// 单选
    /// </summary>
    /// <param name="sender"></param>
    private void singleCheck(object sender)
    {
      // Only the four key items are cleared; asc and dec are left alone. sender must be a
      // ToolStripMenuItem or the cast throws.
      action_sort_filename.Checked = false;
      action_sort_fileType.Checked = false;
      action_sort_size.Checked = false;
      action_sort_mtime.Checked = false;
      ((ToolStripMenuItem)sender).Checked = true;

    }
    /// <summary>
    /// 获取当前排序方式的标记
    /// </summary>
    /// <returns></returns>
    private object getSortTag()
    {
      // Returns null only if no key is checked. action_asc_Click and action_dec_Click unbox the
      // result, so they depend on the rule that exactly one key stays checked, which starts from
      // the designer's check on the name item.
      Object tag = null;
      if (action_sort_filename.Checked)
      {
        tag = 66;
      }
      else if (action_sort_fileType.Checked)
      {
        tag = 68;
      }
      else if (action_sort_size.Checked)
      {
        tag = 67;
      }
      else if (action_sort_mtime.Checked)
      {
        tag = 69;
      }
      return tag;
    }

    private void btn_sort_Click(object sender, EventArgs e)
    {
      // base.OnClick raises this UserControl's own Click event before the menu opens.
      base.OnClick(e);
      ControlExs.GlassButton btn0 = sender as ControlExs.GlassButton;
      // 125 is the designer width of pop_menu_sort. With the 28-pixel button, x = -(125 - 28 - 35)
      // = -62, so the menu opens 62 pixels left of the button's left edge. y is btn0.Bottom, which
      // is 27 with the designer layout.
      Point p = new Point(-(125 - btn0.Width - 35), btn0.Bottom);
      //接收和传输工作空间，需要对排序按钮做一下处理
      if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.MYRECEIVE_FILE)
      {
        // The labels are rewritten on every open. In the receive and transfer workspaces the time
        // and size items are relabelled and the type item is hidden. In every other workspace the
        // defaults are restored, so a label change never carries over to another workspace.
        action_sort_mtime.Text = "接收时间";
        action_sort_size.Text = "大小";
        action_sort_fileType.Visible = false;
      }
      else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.TRANSFER_FFT)
      {
        action_sort_mtime.Text = "发送时间";
        action_sort_size.Text = "状态";
        action_sort_fileType.Visible = false;
      }
      else
      {
        action_sort_mtime.Text = "修改日期";
        action_sort_size.Text = "大小";
        action_sort_fileType.Visible = true;
      }

      this.pop_menu_sort.Show(btn0, p);
    }

    private void btn_show_type_Click(object sender, EventArgs e)
    {
      SwitchWorkspace();
    }
    #region 属性

    /// <summary>
    /// These setters replace only the field. menuList and panel1 still hold the control created in
    /// InitializeComponent, so ChangeMenu goes on showing and hiding that original instance.
    /// </summary>
    public MenuAudit MenuAudit
    {
      get { return menuAudit; }
      set { menuAudit = value; }
    }

    public MenuEpLibFile MenuEpLibFile
    {
      get { return menuEpLibFile; }
      set { menuEpLibFile = value; }
    }

    public MenuCooperation MenuCooperation
    {
      get { return menuCooperation; }
      set { menuCooperation = value; }
    }

    public MenuRecycle MenuRecycle
    {
      get { return menuRecycle; }
      set { menuRecycle = value; }
    }

    public MenuGroup MenuGroup
    {
      get { return menuGroup; }
      set { menuGroup = value; }
    }

    public MenuCloudFile MenuCloudCenter
    {
      get { return menuCloudCenter; }
      set { menuCloudCenter = value; }
    }

    public MenuRecieve MenuRecieve
    {
      get { return menuRecieve; }
      set { menuRecieve = value; }
    }

    public MenuReceiveFile MenuReceiveFile
    {
      get { return menuReceiveFile; }
      set { menuReceiveFile = value; }
    }

    public MenuShare MenuShare
    {
      get { return menuShare; }
      set { menuShare = value; }
    }

    public MenuSafeBox MenuSafeBox
    {
      get { return menuSafeBox; }
      set { menuSafeBox = value; }
    }

    public MenuSyncFile MenuSyncFile
    {
      get { return menuSyncFile; }
      set { menuSyncFile = value; }
    }

    public MenuNotice MenuNotice
    {
      get { return menuNotice; }
      set { menuNotice = value; }
    }

    public MenuFFT MenuFFT
    {
      get { return menuFFT; }
      set { menuFFT = value; }
    }

    public MenuFileLink MenuFileLink
    {
      get { return menuFileLink; }
      set { menuFileLink = value; }
    }

    public MenuBackup MenuBackup
    {
      get { return menuBackup; }
      set { menuBackup = value; }
    }

    public MenuCpFiles MenuCpFiles
    {
      get { return menuCpFiles; }
      set { menuCpFiles = value; }
    }
    public ControlExs.GlassButton BtnShowSet
    {
      get { return btnShowSet; }
      set { btnShowSet = value; }
    }

    #endregion

    private void btnDeleteNotice_Click(object sender, EventArgs e)
    {
      // Like the other button handlers below, this forwards a fixed action code and passes no sort
      // arguments.
      Program.MainController.DoAction(199);
    }

    public void SetRightPanelShowStatus(int type)
    {
      // Maps a layout code to a mask over rightButtonList. 0 shows only DeleteNotice, 1 shows
      // show_type, sort and fileview, 2 hides all, 3 shows only Attachment, 4 shows sort and
      // fileview, and 5 shows only fileview. Any other code changes nothing.
      switch (type)
      {
        case 0:
          this.RightButtonShowSetting("0001000");
          break;
        case 1:
          this.RightButtonShowSetting("1110000");
          break;
        case 2:
          this.RightButtonShowSetting("0000000");
          break;
        case 3:
          this.RightButtonShowSetting("0000100");
          break;
        case 4:
          this.RightButtonShowSetting("0110000");
          break;
        case 5:
          this.RightButtonShowSetting("0010000");
          break;
        default:
          break;
      }
    }

    private void btnAttachment_Click(object sender, EventArgs e)
    {
      Program.MainController.DoAction(200);
    }

    /// <summary>
    /// 切换工作空间(标签和文件)
    /// </summary>
    public void SwitchWorkspace()
    {
      // For each of the four label/document workspaces, the action for the opposite view is
      // dispatched and btn_show_type gets the icon and tooltip for switching back. In any other
      // workspace nothing is dispatched and only the icon is reset.
      if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT)
      {
        Program.MainController.DoAction(ActionConstant.BTN_MY_LABEL);
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.normalview;
        this.btn_show_type.ToolTipText = "切换至：我的云盘";
      }
      else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
      {
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.labelview;
        this.btn_show_type.ToolTipText = "切换至：我的标签";
        Program.MainController.DoAction(ActionConstant.BTN_MY_CLOUD_FILE);
      }
      else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
      {
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.normalview;
        this.btn_show_type.ToolTipText = "切换至：我的文柜";
        Program.MainController.DoAction(ActionConstant.BTN_SAFE_BOX_MY_LABEL);
      }
      else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
      {
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.labelview;
        this.btn_show_type.ToolTipText = "切换至：我的标签";
        Program.MainController.DoAction(ActionConstant.BTN_SAFE_BOX_MY_BOX);
      }
      else
      {
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.normalview;
      }
    }
    public void SetShowType()
    {
      // This sets the same icon and tooltip as SwitchWorkspace but dispatches nothing.
      // SetMenuByActionType calls it after a workspace change so the button matches the current
      // view.
      if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_DOCUMENT)//工作空间
      {

        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.labelview;
        this.btn_show_type.ToolTipText = "切换至：我的标签";
      }
      else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_MY_LABEL)
      {
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.normalview;
        this.btn_show_type.ToolTipText = "切换至：我的云盘";
      }
      else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_DOCUMENT)
      {
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.labelview;
        this.btn_show_type.ToolTipText = "切换至：我的标签";
      }
      else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.SAFE_BOX_MY_LABEL)
      {
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.normalview;
        this.btn_show_type.ToolTipText = "切换至：我的文柜";
      }
      else
      {
        this.btn_show_type.Image = global::MobileCloud.Properties.Resources.normalview;
      }
    }

    private void btn_fileview_Click(object sender, EventArgs e)
    {
      Program.MainController.DoAction(229);
    }

    public ControlExs.GlassButton Btn_fileview
    {
      get { return this.btn_fileview; }
      set { this.btn_fileview = value; }
    }

    #region 协作

    private void btnNewCooperation_Click(object sender, EventArgs e)
    {
      Program.MainController.DoAction(237);
    }
    #endregion


    #region 出库审核

    private void btnAudit_Click(object sender, EventArgs e)
    {
      // isOutlibView is set by the SetMenuByActionType cases 99/262 and 252, so each click
      // dispatches the action for the view the button's current text points to.
      if (!this.isOutlibView)
      {
        Program.MainController.DoAction(252);
      }
      else
      {
        Program.MainController.DoAction(99, false);
      }
    }

    /// <summary>
    /// false means the audit button leads to the audit view (action 252). true means it leads back
    /// to the library list (action 99).
    /// </summary>
    private bool isOutlibView = false;
    #endregion

    private void action_asc_Click(object sender, EventArgs e)
    {
      // The direction is checked before dispatching, and the currently checked key's code from
      // getSortTag is sent with "asc". action_dec_Click does the same with "desc".
      this.action_asc.Checked = true;
      this.action_dec.Checked = false;
      object obj1 = this.getSortTag();
      Program.MainController.DoAction((Int32)obj1, new object[] { "asc" });
    }

    private void action_dec_Click(object sender, EventArgs e)
    {
      this.action_asc.Checked = false;
      this.action_dec.Checked = true;
      object obj1 = this.getSortTag();
      Program.MainController.DoAction((Int32)obj1, new object[] { "desc" });
    }


    /// <summary>
    /// 显示管理按钮单击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnShowSet_Click(object sender, EventArgs e)
    {
      Program.MainController.DoAction(176, new object[] { });
    }


    private void btnStarFiles_Click(object sender, EventArgs e)
    {
      Program.MainController.DoAction(264, new object[] { });
    }

    private void btnEplibSearchFile_Click(object sender, EventArgs e)
    {
      try
      {
        // Joins the file id, user name, the PwdMd5 value and the literal "enterprise" with commas.
        // The result is URL-encoded as UTF-8 and placed after "#" on BasicUrl + "/login.html".
        var fileId = Program.MainController.UserInfo.FileId;
        //将关键词先拼接为字符串 encodeURIComponent  
        var dataString = fileId + "," + Program.MainController.UserInfo.UserName + "," + Program.MainController.UserInfo.PwdMd5 + ",enterprise";

        dataString = HttpUtility.UrlEncode(dataString, Encoding.UTF8);
        var url = Program.UI.BasicUrl + "/login.html#" + dataString;
        // Process.Start hands the URL to the system's default handler. Any exception is caught and
        // discarded, so a failure leaves no visible effect.
        Process.Start(url);

      }
      catch (Exception)
      {

      }
    }

  }
}

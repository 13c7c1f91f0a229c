/*
 * A WinForms panel for picking departments, users and member groups and their permissions, built
 * around a paged grid that holds the rows. The host sets CallType, SetType and the permission
 * lists, then calls DisplayUserData, which arranges the tabs and loads the grid for the active
 * tab. The tab buttons change setType and call DisplayUserData again. The grid, the dialogs opened
 * here and network replies all report back through ActionCallback or NetCallback, because this
 * control registers itself as their callback. OK and Cancel pass the outcome to ActCallback.
 */
using ControlExs;
using CCWin.SkinControl;
using MobileCloud.com;
using MobileCloud.Model;
using MobileCloud.Model.Object;
using MobileCloud.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MobileCloud.Com
{
	/// <summary>
	/// Implements INetCallback so NetRequestTask replies land in NetCallback, and IActionCallback
	/// so the grid and the dialogs it opens can report results back to this control.
	/// </summary>
	public class MemberControl : UserControl, INetCallback,IActionCallback
	{
		/// <summary>
		/// Group id that DisplayUserData hands to the grid on the first general-mode display;
		/// ActionCallback case 5 overwrites it before requesting group data.
		/// </summary>
		public string GroupId
		{
			get
			{
				return groupId;
			}
			set
			{
				groupId = value;
			}
		}

		/// <summary>
		/// Selection list used by every call type except 4. The constructor creates it empty, and
		/// in the general call type btnOk replaces it with the grid's list.
		/// </summary>
		public List<FileSharePermissionView> PermissionList
		{
			get
			{
				return permissionList;
			}
			set
			{
				permissionList = value;
			}
		}

		/// <summary>
		/// Read only when CallType is 4. It is never created here, so the host must assign it
		/// before DisplayUserData or a department merge reads or adds to it.
		/// </summary>
		public List<CompanyLibPermission> CompanyLibPermissionList
		{
			get
			{
				return companyLibPermissionList;
			}
			set
			{
				companyLibPermissionList = value;
			}
		}

		/// <summary>
		/// Active tab: 0 is departments, 1 users and 2 groups, matching the values the tab click
		/// handlers assign. ActionCallback cases 2, 3 and 6 also overwrite it.
		/// </summary>
		public int SetType
		{
			get
			{
				return setType;
			}
			set
			{
				setType = value;
			}
		}

		/// <summary>
		/// Mode chosen by the host. Modes 0 and 4 keep the three-tab layout and return a list on
		/// OK. Mode 3 shows only the users tab. Any other value takes the general path, which
		/// returns joined id strings.
		/// </summary>
		public int CallType
		{
			get
			{
				return callType;
			}
			set
			{
				callType = value;
			}
		}

		public int DialogType
		{
			get
			{
				return dialogType;
			}
			set
			{
				dialogType = value;
			}
		}

		/// <summary>
		/// Receives the final outcome: request 1 with the list for call types 0 and 4, request
		/// callType with three strings otherwise, and request 0 with an empty array on cancel.
		/// </summary>
		public IActionCallback ActCallback
		{
			get
			{
				return actCallback;
			}
			set
			{
				actCallback = value;
			}
		}

		/// <summary>
		/// Opens with the department tab highlighted. Only the file-share list is created here.
		/// </summary>
		public MemberControl()
		{
			InitializeComponent();
			permissionList = new List<FileSharePermissionView>();
			gbDepartment.Selected = true;
		}

		/// <summary>
		/// Moves the header buttons and search panels to fixed pixel positions that depend on call
		/// type and tab. Call type 0 and the general types hide the department tab on the users
		/// tab. Call type 3 hides both other tabs. The general types on any other tab hide the
		/// add-group button instead.
		/// </summary>
		public void ReloadControl()
		{
			// With call type 0, only the users tab changes the layout; the other tabs keep their
			// designer positions.
			if (callType == 0)
			{
				if (setType == 1)
				{
					gbDepartment.Visible = false;
					gbUser.Left = 2;
					gbGroup.Left = 77;
					cbSelectUser.Left = 271;
					btnSetAllPermission.Visible = false;
					panelGroupDep.Left = 21;
					panelGroupDep.Width = 195;
					userTreeViewDep.Left = 21;
					userTreeViewDep.Width = 195;
					panelGroupUser.Left = 251;
					panelGroupUser.Width = 300;
					return;
				}
			}
			else if (callType == 3)
			{
				// Call type 3 leaves only the users tab, so the user tab button moves to the far
				// left and the filter checkbox sits right after it.
				gbDepartment.Visible = false;
				gbGroup.Visible = false;
				gbUser.Left = 2;
				cbSelectUser.Left = 197;
				btnSetAllPermission.Visible = false;
				panelGroupDep.Left = 21;
				panelGroupDep.Width = 196;
				userTreeViewDep.Left = 21;
				userTreeViewDep.Width = 195;
				panelGroupUser.Left = 251;
				panelGroupUser.Width = 300;
			}
			else if (setType == 1)
			{
				gbDepartment.Visible = false;
				gbUser.Left = 2;
				gbGroup.Left = 77;
				cbSelectUser.Left = 271;
				btnSetAllPermission.Visible = false;
				panelGroupDep.Left = 21;
				panelGroupDep.Width = 195;
				userTreeViewDep.Left = 21;
				userTreeViewDep.Width = 195;
				panelGroupUser.Left = 251;
				panelGroupUser.Width = 300;
			}
			else
			{
				// General call types on the department or group tab keep all tabs, but drop the
				// add-group button and shift the group search bar left into its place.
				btnAddGroup.Visible = false;
				panelGroupGroup.Left = 30;
			}
		}

		/// <summary>
		/// Shows the panel for setType and loads the grid: departments through SetDGVData, users
		/// through GetUserTreeData and groups through GetGroupList. It also rewrites the filter
		/// checkbox caption with the number of checked entries of the matching type. The host must
		/// set CallType, SetType and the lists first. Each branch registers this control as the
		/// grid's callback.
		/// </summary>
		public void DisplayUserData()
		{
			// Assigned before any branch, so every load below runs with the grid's call type
			// already matching this control's.
			pageDataGridView1.CallType = callType;
			if (callType == 0 || callType == 4)
			{
				if (setType == 0)
				{
					gbDepartment.Visible = true;
					sPanelUser.Visible = false;
					sPanelDepartment.Visible = true;
					sPanelGroup.Visible = false;
					if (callType == 0)
					{
						pageDataGridView1.PermissionList = permissionList;
					}
					else
					{
						pageDataGridView1.CompanyLibPermissionList = companyLibPermissionList;
					}
					// Resets the grid to tree type 2 and PageCurrent 0 before SetDGVData fills the
					// department rows.
					pageDataGridView1.TreeType = 2;
					pageDataGridView1.PageCurrent = 0;
					pageDataGridView1.SetDGVData();
					pageDataGridView1.Callback = this;
					return;
				}
				if (setType == 1)
				{
					sPanelUser.Visible = true;
					sPanelDepartment.Visible = false;
					sPanelGroup.Visible = false;
					gbUser.Selected = true;
					cbSelectUser.Visible = true;
					int checkedCount = 0;
					if (callType == 0)
					{
						pageDataGridView1.PermissionList = permissionList;
						string caption;
						// The count is shown only when it is nonzero. Three type-0 entries give
						// the users caption ending in (3); none gives the bare caption.
						if (GetPerCount(0, permissionList) > 0)
						{
							checkedCount = GetPerCount(0, permissionList);
							caption = "只显示已勾选用户(" + checkedCount.ToString() + ")";
						}
						else
						{
							caption = "只显示已勾选用户";
						}
						cbSelectUser.Text = caption;
					}
					else
					{
						pageDataGridView1.CompanyLibPermissionList = companyLibPermissionList;
						string caption;
						// The company-library count leaves out the signed-in user's own entry, so
						// a list holding only that user shows the bare caption.
						if (GetPerCount(0, companyLibPermissionList) > 0)
						{
							checkedCount = GetPerCount(0, companyLibPermissionList);
							caption = "只显示已勾选用户(" + checkedCount.ToString() + ")";
						}
						else
						{
							caption = "只显示已勾选用户";
						}
						cbSelectUser.Text = caption;
					}
					pageDataGridView1.GetUserTreeData();
					pageDataGridView1.Callback = this;
					return;
				}
				else if (setType == 2)
				{
					sPanelUser.Visible = false;
					sPanelDepartment.Visible = false;
					sPanelGroup.Visible = true;
					gbGroup.Selected = true;
					cbSelectUser.Visible = true;
					int checkedCount = 0;
					if (callType == 0)
					{
						pageDataGridView1.PermissionList = permissionList;
						string caption;
						// The groups tab counts type-1 entries, where the users tab counts type 0.
						if (GetPerCount(1, permissionList) > 0)
						{
							checkedCount = GetPerCount(1, permissionList);
							caption = "只显示已勾选成员组(" + checkedCount.ToString() + ")";
						}
						else
						{
							caption = "只显示已勾选成员组";
						}
						cbSelectUser.Text = caption;
					}
					else
					{
						pageDataGridView1.CompanyLibPermissionList = companyLibPermissionList;
						string caption;
						if (GetPerCount(1, companyLibPermissionList) > 0)
						{
							checkedCount = GetPerCount(1, companyLibPermissionList);
							caption = "只显示已勾选成员组(" + checkedCount.ToString() + ")";
						}
						else
						{
							caption = "只显示已勾选成员组";
						}
						cbSelectUser.Text = caption;
					}
					pageDataGridView1.GetGroupList();
					pageDataGridView1.Callback = this;
					return;
				}
			}
			else
			{
				if (callType == 3)
				{
					// Call type 3 always opens on users with (0) in the caption, whatever the
					// lists already hold.
					ReloadControl();
					sPanelUser.Visible = true;
					sPanelGroup.Visible = false;
					gbUser.Selected = true;
					pageDataGridView1.GetUserTreeData();
					pageDataGridView1.Callback = this;
					cbSelectUser.Visible = true;
					cbSelectUser.Text = "只显示已勾选用户(0)";
					return;
				}
				// Runs the layout first, so the tab positions match setType before the panels are
				// shown.
				ReloadControl();
				panel1.Visible = false;
				// Only the first display seeds the grid with permissionList and groupId. After a
				// user or group tab click clears isFirstLoadData, the grid keeps whatever list it
				// already holds.
				if (permissionList != null && isFirstLoadData)
				{
					pageDataGridView1.PermissionList = permissionList;
					pageDataGridView1.GroupId = groupId;
				}
				// setType - 1 maps the users tab (1) to entry type 0 and the groups tab (2) to
				// type 1; a null grid list counts as 0.
				int checkedCount = (pageDataGridView1.PermissionList == null) ? 0 : GetPerCount(setType - 1, pageDataGridView1.PermissionList);
				if (setType == 1)
				{
					sPanelUser.Visible = true;
					sPanelGroup.Visible = false;
					gbUser.Selected = true;
					pageDataGridView1.GetUserTreeData();
					pageDataGridView1.Callback = this;
					cbSelectUser.Visible = true;
					cbSelectUser.Text = "只显示已勾选用户(" + checkedCount.ToString() + ")";
					return;
				}
				if (setType == 2)
				{
					sPanelUser.Visible = false;
					sPanelGroup.Visible = true;
					gbGroup.Selected = true;
					pageDataGridView1.GetGroupList();
					pageDataGridView1.Callback = this;
					cbSelectUser.Visible = true;
					cbSelectUser.Text = "只显示已勾选成员组(" + checkedCount.ToString() + ")";
				}
			}
		}

		/// <summary>
		/// Counts entries whose type equals the given value. This control passes 0 for users and 1
		/// for groups, and gives department entries type 2. A null list throws.
		/// </summary>
		private int GetPerCount(int type, List<FileSharePermissionView> list)
		{
			int count = 0;
			for (var i = 0; i < list.Count; i++)
			{
				if (list[i].type == type)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Same count for company-library entries, except that an entry whose userId equals the
		/// signed-in user's id is skipped. For example, the current user plus two others, all type
		/// 0, gives 2.
		/// </summary>
		private int GetPerCount(int type, List<CompanyLibPermission> list)
		{
			int count = 0;
			for (var i = 0; i < list.Count; i++)
			{
				if (list[i].type == type && !list[i].userId.Equals(Program.MainController.UserInfo.UserId))
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Handles NetRequestTask replies. An empty or non-string first parameter is ignored.
		/// Otherwise the reply is parsed as JSON, and a false success shows its msg text in a
		/// warning box and stops. Request 154 refreshes the user tree. Request 153, sent by
		/// ActionCallback case 5, opens the group dialog.
		/// </summary>
		public void NetCallback(int requestType, params object[] param)
		{
			// The as cast yields null for a non-string, which the next check treats like an empty
			// reply.
			var response = param[0] as string;
			if (string.IsNullOrEmpty(response))
			{
				return;
			}
			// JObject.Parse throws when the text is not a JSON object, and nothing in this method
			// catches that.
			var jobject = JObject.Parse(response);
			var success = Convert.ToBoolean(Util.GetJsonValue(jobject.Children(), "success"));
			var jsonValue = Util.GetJsonValue(jobject.Children(), "msg");
			if (!success)
			{
				Util.ShowMessageBox("操作失败：" + jsonValue, MyMessageBoxIcon.Warning, Program.UI.MainForm);
				return;
			}
			if (requestType == 154)
			{
				// For 154 the array is read from data.datas. When it is present, the grid is given
				// permissionList and its user tree is reloaded.
				var data = jobject["data"];
				if (data != null)
				{
					var dataObject = (JObject)data;
					var datas = dataObject["datas"];
					if (datas != null && datas is JArray)
					{
						JsonConvert.DeserializeObject<List<MemberInfo>>(datas.ToString());
						pageDataGridView1.PermissionList = permissionList;
						pageDataGridView1.GetUserTreeData();
						return;
					}
				}
			}
			else if (requestType == 153)
			{
				var data = jobject["data"];
				// For 153 the data node itself must be an array. Its items become
				// GroupManageEntity objects and are passed, with the stored name and id, to the
				// create-group dialog.
				if (data != null && data is JArray)
				{
					var json = data.ToString();
					var groups = JsonConvert.DeserializeObject<List<GroupManageEntity>>(json);
					var createGroupDlg = new Dialog.CreateGroupDlg(groups, groupName, groupId)
					{
						Callback = this,
						StartPosition = FormStartPosition.CenterScreen
					};
					// ShowDialog blocks until the dialog closes. The dialog reports back through
					// ActionCallback because its Callback is this control.
					createGroupDlg.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Hands the selection to ActCallback and does nothing when none is set. Call types 0 and 4
		/// pass their list with request 1. Every other call type reads the grid's list and passes
		/// three comma-joined strings, with callType as the request number.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (callType == 0)
			{
				if (actCallback != null)
				{
					actCallback.ActionCallback(1, new object[]
					{
						permissionList
					});
					return;
				}
			}
			else if (callType == 4)
			{
				if (actCallback != null)
				{
					actCallback.ActionCallback(1, new object[]
					{
						companyLibPermissionList
					});
					return;
				}
			}
			else if (actCallback != null)
			{
				// The grid's list replaces this control's, because after the first load selections
				// are kept in the grid rather than here.
				permissionList = pageDataGridView1.PermissionList;
				var userSiteIds = "0,";
				var groupIds = "";
				var userIds = "";
				// A null list shows a warning and returns whichever way the box closes, so the
				// callback is never reached.
				if (permissionList == null)
				{
					if (MyMessageBox.Show(null, "请选择人员！", "人员选择提示", MyMessageBoxIcon.Warning,
						MyMessageBoxButtons.OK) == DialogResult.OK)
					{
						return;
					}
					return;
				}
				for (var i = 0; i < permissionList.Count; i++)
				{
					if (permissionList[i].type == 0)
					{
						// Builds comma-joined ids per kind. Users u1 and u2 with group g give
						// userIds "u1,u2" and groupIds "g" once the trailing commas are trimmed.
						userIds = userIds + permissionList[i].targetId + ",";
						// userSiteIds starts as "0," and gains one comma per user, so two users
						// give "0,,," which the trim below turns into "0,,".
						userSiteIds += ",";
					}
					else if (permissionList[i].type == 1)
					{
						groupIds = groupIds + permissionList[i].targetId + ",";
					}
				}
				// Each trim removes only the last separator, and an empty string stays empty; with
				// no users userSiteIds ends as "0".
				if (userIds.EndsWith(","))
				{
					userIds = userIds.Substring(0, userIds.Length - 1);
				}
				if (groupIds.EndsWith(","))
				{
					groupIds = groupIds.Substring(0, groupIds.Length - 1);
				}
				if (userSiteIds.EndsWith(","))
				{
					userSiteIds = userSiteIds.Substring(0, userSiteIds.Length - 1);
				}
				// The caller receives (user ids, userSiteIds, group ids) in that order, with callType as
				// the request type.
				actCallback.ActionCallback(callType, new object[]
				{
					userIds,
					userSiteIds,
					groupIds
				});
			}
		}

		private void btnSearchUser_Click(object sender, EventArgs e)
		{
			// Searches by the typed name, keeping the current show-checked-only state.
			pageDataGridView1.SearchUserData(txtUser.Text, cbSelectUser.Checked);
		}

		private void gbUser_Click(object sender, EventArgs e)
		{
			// Clearing isFirstLoadData stops DisplayUserData from pushing permissionList into the
			// grid again. setType is assigned before the checkbox is cleared, so any
			// CheckedChanged raised by that runs with the users tab value.
			isFirstLoadData = false;
			gbUser.Selected = true;
			gbDepartment.Selected = false;
			gbGroup.Selected = false;
			setType = 1;
			cbSelectUser.Checked = false;
			DisplayUserData();
		}

		private void gbDepartment_Click(object sender, EventArgs e)
		{
			// Leaves isFirstLoadData and the checkbox's checked state alone. It hides the filter
			// checkbox and the department picker tree before redisplaying.
			gbUser.Selected = false;
			gbDepartment.Selected = true;
			gbGroup.Selected = false;
			cbSelectUser.Visible = false;
			userTreeViewDep.Visible = false;
			setType = 0;
			DisplayUserData();
		}

		private void gbGroup_Click(object sender, EventArgs e)
		{
			isFirstLoadData = false;
			gbUser.Selected = false;
			gbDepartment.Selected = false;
			gbGroup.Selected = true;
			userTreeViewDep.Visible = false;
			// The checkbox is cleared before setType changes, so a CheckedChanged raised here
			// still sees the previous tab's value.
			cbSelectUser.Checked = false;
			setType = 2;
			DisplayUserData();
		}

		private void txtDepName_Click(object sender, EventArgs e)
		{
			if (!userTreeViewDep.Visible)
			{
				userTreeViewDep.Visible = true;
				userTreeViewDep.CheckBoxes = true;
				userTreeViewDep.GetDepartmentData(null);
				return;
			}
			userTreeViewDep.Visible = false;
		}

		/// <summary>
		/// Receives results keyed by request type. 1 refreshes the checked-count caption, 2 and 6
		/// apply a bulk permission change, and 3 merges departments into the active list. 4 reloads
		/// the group list, and 5 requests data for a group id and name. Cases 2, 3 and 6 overwrite
		/// setType with the value they carry.
		/// </summary>
		public void ActionCallback(int requestType, params object[] results)
		{
			switch (requestType)
			{
			case 1:
				// Call type 4 counts the company list; the else branch repeats the same steps on a
				// file-share list. Only the users and groups tabs carry a count, so any other tab
				// returns at once.
				if (callType == 4)
				{
					if (setType != 1 && setType != 2)
					{
						return;
					}
					var permissions = results[0] as List<CompanyLibPermission>;
					var checkedCount = 0;
					// Users count type 0 and groups type 1. On the groups tab, two type-1 entries
					// make the caption the groups text with (2).
					var type = (setType != 1) ? 1 : 0;
					string caption;
					if (permissions != null)
					{
						if ((checkedCount = GetPerCount(type, permissions)) != 0)
						{
							string countCaption;
							if (setType != 1)
							{
								countCaption = "只显示已勾选成员组(" + checkedCount.ToString() + ")";
							}
							else
							{
								countCaption = "只显示已勾选用户(" + checkedCount.ToString() + ")";
							}
							cbSelectUser.Text = countCaption;
							return;
						}
					}
					// With nothing checked, the filter is switched off, which raises
					// CheckedChanged if it was on, and the caption loses its count.
					cbSelectUser.Checked = false;
					if (setType == 1)
					{
						caption = "只显示已勾选用户";
					}
					else
					{
						caption = "只显示已勾选成员组";
					}
					cbSelectUser.Text = caption;
					return;
				}
				else
				{
					if (setType != 1 && setType != 2)
					{
						return;
					}
					var permissions = results[0] as List<FileSharePermissionView>;
					var checkedCount = 0;
					var type = (setType != 1) ? 1 : 0;
					string caption;
					if (permissions != null)
					{
						if ((checkedCount = GetPerCount(type, permissions)) != 0)
						{
							string countCaption;
							if (setType != 1)
							{
								countCaption = "只显示已勾选成员组(" + checkedCount.ToString() + ")";
							}
							else
							{
								countCaption = "只显示已勾选用户(" + checkedCount.ToString() + ")";
							}
							cbSelectUser.Text = countCaption;
							return;
						}
					}
					cbSelectUser.Checked = false;
					if (setType == 1)
					{
						caption = "只显示已勾选用户";
					}
					else
					{
						caption = "只显示已勾选成员组";
					}
					cbSelectUser.Text = caption;
					return;
				}
			case 2:
			{
				// Unless exactly three results arrive, setType is left at 0 and nothing is
				// applied.
				setType = 0;
				var permissionIndex = 4;
				if (results.Length == 3)
				{
					// The results hold the tab, a permission index and an on/off flag. Tabs 1 and
					// 2 update user rows; tab 0 updates department rows.
					setType = Convert.ToInt16(results[0]);
					permissionIndex = Convert.ToInt16(results[1]);
					if (setType == 1 || setType == 2)
					{
						pageDataGridView1.UpdateAllUserPermission(Convert.ToBoolean(results[2]), permissionIndex);
					}
					if (setType == 0)
					{
						pageDataGridView1.UpdateAllDepPermission(Convert.ToBoolean(results[2]), permissionIndex);
						return;
					}
				}
				break;
			}
			case 3:
				// Switches to the department tab and adds each passed department as a type-2 entry
				// with a fixed default permission string, then redraws from page 0.
				setType = 0;
				if (results.Length == 1)
				{
					var departments = (List<DepartmetnTreeNode>)results[0];
					if (callType == 4)
					{
						for (var i = 0; i < departments.Count; i++)
						{
							var companyLibPermission = new CompanyLibPermission();
							companyLibPermission.userId = departments[i].id;
							companyLibPermission.permission = "110000000";
							companyLibPermission.type = 2;
							companyLibPermission.userName = departments[i].name;
							// Duplicates are matched by id alone, so a department already listed
							// keeps its existing permission and name.
							var alreadyListed = false;
							for (var j = 0; j < companyLibPermissionList.Count; j++)
							{
								if (companyLibPermissionList[j].userId.Equals(departments[i].id))
								{
									alreadyListed = true;
									break;
								}
							}
							if (!alreadyListed)
							{
								companyLibPermissionList.Add(companyLibPermission);
							}
						}
						// The company list must already exist here, because entries are added to
						// it directly.
						pageDataGridView1.CompanyLibPermissionList = companyLibPermissionList;
					}
					else
					{
						for (var k = 0; k < departments.Count; k++)
						{
							var fileSharePermissionView = new FileSharePermissionView();
							fileSharePermissionView.targetId = departments[k].id;
							fileSharePermissionView.permission = "11000";
							fileSharePermissionView.type = 2;
							fileSharePermissionView.name = departments[k].name;
							var alreadyListed = false;
							for (var l = 0; l < permissionList.Count; l++)
							{
								if (permissionList[l].targetId.Equals(departments[k].id))
								{
									alreadyListed = true;
									break;
								}
							}
							if (!alreadyListed)
							{
								permissionList.Add(fileSharePermissionView);
							}
						}
						pageDataGridView1.PermissionList = permissionList;
					}
					pageDataGridView1.TreeType = 2;
					pageDataGridView1.PageCurrent = 0;
					pageDataGridView1.SetDGVData();
					return;
				}
				break;
			case 4:
				// Reloads the grid's group list.
				pageDataGridView1.GetGroupList();
				break;
			case 5:
				try
				{
					// Expects id then name. Both are stored so the dialog opened on the 153 reply
					// can receive them, and the reply arrives in NetCallback.
					if (results.Length == 2)
					{
						groupId = results[0].ToString();
						groupName = results[1].ToString();
						var url = Program.UI.BasicUrl + "/groupManage/enterGroup?start=-1&limit=-1&order=name&asc=ASC&groupId=" +
						          groupId + Util.GetUserMustIds(Program.MainController.UserInfo);
						var netRequestTask = new NetRequestTask(153, this, null);
						netRequestTask.Execute(url, true);
					}
				}
				catch (Exception ex)
				{
					// Any failure while building or starting the request is only written to the
					// console.
					Console.WriteLine(ex.Message);
				}
				break;
			case 6:
				try
				{
					// Like case 2, but carries a list of permission values and applies it only
					// when the list holds exactly four.
					setType = 0;
					var permissionValues = new List<int>();
					if (results.Length == 3)
					{
						setType = Convert.ToInt16(results[0]);
						permissionValues = (results[1] as List<int>);
						// A second result that is not a List<int> leaves permissionValues null;
						// the Count check then throws, and the catch only writes the message to
						// the console.
						if (permissionValues.Count == 4)
						{
							if (setType == 1 || setType == 2)
							{
								pageDataGridView1.UpdateAllUserPermission(Convert.ToBoolean(results[2]), permissionValues);
							}
							if (setType == 0)
							{
								pageDataGridView1.UpdateAllDepPermission(Convert.ToBoolean(results[2]), permissionValues);
							}
						}
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message);
				}
				break;
			}
		}

		/// <summary>
		/// When checked, shows only selected rows, filtered by all three search texts. When
		/// unchecked, it restores the view for the active tab: with no filters the grid is reset,
		/// and a user name takes precedence over a department name. On the department tab,
		/// unchecking does nothing.
		/// </summary>
		private void cbSelectUser_CheckedChanged(object sender, EventArgs e)
		{
			if (cbSelectUser.Checked)
			{
				pageDataGridView1.DisplaySelectUser(txtDepName.Text, txtUser.Text, txtGroup.Text);
				return;
			}
			if (setType == 1)
			{
				if (string.IsNullOrEmpty(txtDepName.Text) && string.IsNullOrEmpty(txtUser.Text))
				{
					pageDataGridView1.ResetUserData(cbSelectUser.Checked, txtDepName.Text, txtUser.Text, txtGroup.Text);
					return;
				}
				if (!string.IsNullOrEmpty(txtUser.Text))
				{
					pageDataGridView1.SearchUserData(txtUser.Text, cbSelectUser.Checked);
					return;
				}
				if (!string.IsNullOrEmpty(txtDepName.Text))
				{
					pageDataGridView1.UpdateSeachDepData(txtDepName.Text, cbSelectUser.Checked);
					return;
				}
			}
			else if (setType == 2)
			{
				if (string.IsNullOrEmpty(txtGroup.Text))
				{
					pageDataGridView1.ResetUserData(cbSelectUser.Checked, txtDepName.Text, txtUser.Text, txtGroup.Text);
					return;
				}
				pageDataGridView1.SearchGroupData(txtGroup.Text, cbSelectUser.Checked);
			}
		}

		private void txtDepName_TextChanged(object sender, EventArgs e)
		{
			// Emptying the department box resets the grid with the remaining filters and hides its
			// clear button.
			if (string.IsNullOrEmpty(txtDepName.Text))
			{
				pageDataGridView1.ResetUserData(cbSelectUser.Checked, txtDepName.Text, txtUser.Text, txtGroup.Text);
				skinButtonClearDep.Visible = false;
				return;
			}
			skinButtonClearDep.Visible = true;
		}

		private void txtUser_TextChanged(object sender, EventArgs e)
		{
			// Emptying the user box falls back to the department filter when one is still typed.
			if (string.IsNullOrEmpty(txtUser.Text))
			{
				if (string.IsNullOrEmpty(txtDepName.Text))
				{
					pageDataGridView1.ResetUserData(cbSelectUser.Checked, txtDepName.Text, txtUser.Text, txtGroup.Text);
				}
				else
				{
					pageDataGridView1.UpdateSeachDepData(txtDepName.Text, cbSelectUser.Checked);
				}
				skinButtonClearUser.Visible = false;
				return;
			}
			skinButtonClearUser.Visible = true;
		}

		private void btnSetAllPermission_Click(object sender, EventArgs e)
		{
			// The bulk-permission dialog gets the current tab and call type, and reports back
			// through ActionCallback.
			var setAllPermissionDlg = new Dialog.SetAllPermissionDlg(setType, callType)
			{
				Callback = this,
				StartPosition = FormStartPosition.CenterScreen
			};
			setAllPermissionDlg.ShowDialog(this);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (actCallback != null)
			{
				// Request 0 with an empty array is the cancel signal to the host.
				actCallback.ActionCallback(0, new object[0]);
			}
		}

		private void btnAddDep_Click(object sender, EventArgs e)
		{
			// The department dialog receives the grid's current department list; ActionCallback
			// case 3 is where a department list is merged back in.
			var departmentDlg = new Dialog.DepartmentDlg(pageDataGridView1.DepartmentList)
			{
				Callback = this,
				StartPosition = FormStartPosition.CenterScreen
			};
			departmentDlg.ShowDialog(this);
		}

		private void userTreeViewDep_AfterSelected(object sender, TreeViewEventArgs e)
		{
			var departmetnTreeNode = e.Node.Tag as DepartmetnTreeNode;
			txtDepName.Text = departmetnTreeNode.name;
			pageDataGridView1.UpdateSeachDepData(departmetnTreeNode.name, cbSelectUser.Checked);
		}

		private void btnSearchGroup_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(txtGroup.Text))
			{
				pageDataGridView1.SearchGroupData(txtGroup.Text, cbSelectUser.Checked);
			}
		}

		private void btnAddGroup_Click(object sender, EventArgs e)
		{
			// Opens the group dialog with no existing groups, unlike the one opened on the 153
			// reply.
			var createGroupDlg = new Dialog.CreateGroupDlg
			{
				Callback = this,
				StartPosition = FormStartPosition.CenterScreen
			};
			createGroupDlg.ShowDialog(this);
		}

		private void userTreeViewDep_MouseLeave(object sender, EventArgs e)
		{
		}

		private void txtGroup_TextChanged(object sender, EventArgs e)
		{
			// Emptying the group box resets the grid and hides its clear button.
			if (string.IsNullOrEmpty(txtGroup.Text))
			{
				pageDataGridView1.ResetUserData(cbSelectUser.Checked, txtDepName.Text, txtUser.Text, txtGroup.Text);
				skinButtonClearGroup.Visible = false;
				return;
			}
			skinButtonClearGroup.Visible = true;
		}

		private void txtDepName_MouseClick(object sender, MouseEventArgs e)
		{
			// Toggles the picker tree under the department box, lining it up with the search bar
			// and calling GetDepartmentData(null) each time it opens.
			if (!userTreeViewDep.Visible)
			{
				userTreeViewDep.Visible = true;
				userTreeViewDep.CheckBoxes = true;
				userTreeViewDep.Left = panelGroupDep.Left;
				userTreeViewDep.GetDepartmentData(null);
				return;
			}
			userTreeViewDep.Visible = false;
		}

		private void skinButtonClearUser_Click(object sender, EventArgs e)
		{
			// Setting Text raises txtUser_TextChanged, which makes the same choice, before the
			// lines below run.
			txtUser.Text = "";
			if (string.IsNullOrEmpty(txtDepName.Text))
			{
				pageDataGridView1.ResetUserData(cbSelectUser.Checked, txtDepName.Text, txtUser.Text, txtGroup.Text);
				return;
			}
			pageDataGridView1.UpdateSeachDepData(txtDepName.Text, cbSelectUser.Checked);
		}

		private void skinButtonClearDep_Click(object sender, EventArgs e)
		{
			// After clearing, any typed user name is searched again; otherwise the grid is reset.
			txtDepName.Text = "";
			if (string.IsNullOrEmpty(txtUser.Text))
			{
				pageDataGridView1.ResetUserData(cbSelectUser.Checked, txtDepName.Text, txtUser.Text, txtGroup.Text);
				return;
			}
			pageDataGridView1.SearchUserData(txtUser.Text, cbSelectUser.Checked);
		}

		private void skinButtonClearGroup_Click(object sender, EventArgs e)
		{
			txtGroup.Text = "";
			pageDataGridView1.ResetUserData(cbSelectUser.Checked, txtDepName.Text, txtUser.Text, txtGroup.Text);
		}

		private void txtUser_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Enter runs the same search as the button.
				btnSearchUser_Click(sender, e);
			}
		}

		private void txtGroup_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				btnSearchGroup_Click(sender, e);
			}
		}

		private void userTreeViewDep_NodeMouseClicked(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Picking a node fills the department box, which raises its TextChanged, and filters
			// the grid to that department.
			var departmetnTreeNode = e.Node.Tag as DepartmetnTreeNode;
			txtDepName.Text = departmetnTreeNode.name;
			pageDataGridView1.UpdateSeachDepData(departmetnTreeNode.name, cbSelectUser.Checked);
		}

		private void txtDepName_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// The search icon button is created disabled, so it raises no Click; Enter in the
				// box is what runs this search.
				skinButtonSearch_Click(sender, e);
			}
		}

		private void skinButtonSearch_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(txtDepName.Text))
			{
				pageDataGridView1.UpdateSeachDepData(txtDepName.Text, cbSelectUser.Checked);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer container when it exists, then the base control.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. A header bar holds the three tab buttons, the filter checkbox and the
		/// bulk-permission button. A main panel docks the user, group and department search bars
		/// above the grid, with OK and Cancel at the bottom. It also attaches the event handlers to
		/// the controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbSelectUser = new ControlExs.MyCheckBox();
			this.gbGroup = new ControlExs.GlassButton();
			this.gbUser = new ControlExs.GlassButton();
			this.gbDepartment = new ControlExs.GlassButton();
			this.skinLabel1 = new CCWin.SkinControl.SkinLabel();
			this.btnSetAllPermission = new CCWin.SkinControl.SkinButton();
			this.sPanlMain = new CCWin.SkinControl.SkinPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.sPanelDepartment = new CCWin.SkinControl.SkinPanel();
			this.btnAddDep = new CCWin.SkinControl.SkinButton();
			this.sPanelGroup = new CCWin.SkinControl.SkinPanel();
			this.panelGroupGroup = new CCWin.SkinControl.SkinPanel();
			this.txtGroup = new CCWin.SkinControl.WaterTextBox();
			this.btnSearchGroup = new CCWin.SkinControl.SkinButton();
			this.skinButton3 = new CCWin.SkinControl.SkinButton();
			this.skinButtonClearGroup = new CCWin.SkinControl.SkinButton();
			this.btnAddGroup = new CCWin.SkinControl.SkinButton();
			this.sPanelUser = new CCWin.SkinControl.SkinPanel();
			this.panelGroupUser = new CCWin.SkinControl.SkinPanel();
			this.btnSearchUser = new CCWin.SkinControl.SkinButton();
			this.txtUser = new CCWin.SkinControl.WaterTextBox();
			this.skinButton1 = new CCWin.SkinControl.SkinButton();
			this.skinButtonClearUser = new CCWin.SkinControl.SkinButton();
			this.panelGroupDep = new CCWin.SkinControl.SkinPanel();
			this.skinButtonSearch = new CCWin.SkinControl.SkinButton();
			this.skinButtonClearDep = new CCWin.SkinControl.SkinButton();
			this.txtDepName = new CCWin.SkinControl.WaterTextBox();
			this.btnCancel = new CCWin.SkinControl.SkinButton();
			this.btnOk = new CCWin.SkinControl.SkinButton();
			this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
			this.userTreeViewDep = new UserTreeViewNew();
			this.pageDataGridView1 = new PageDataGridView();
			((System.ComponentModel.ISupportInitialize)(this.gbGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbDepartment)).BeginInit();
			this.sPanlMain.SuspendLayout();
			this.sPanelDepartment.SuspendLayout();
			this.sPanelGroup.SuspendLayout();
			this.panelGroupGroup.SuspendLayout();
			this.sPanelUser.SuspendLayout();
			this.panelGroupUser.SuspendLayout();
			this.panelGroupDep.SuspendLayout();
			this.skinPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbSelectUser
			// 
			this.cbSelectUser.AutoSize = true;
			this.cbSelectUser.BackColor = System.Drawing.Color.Transparent;
			this.cbSelectUser.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.cbSelectUser.ForeColor = System.Drawing.Color.Black;
			this.cbSelectUser.Location = new System.Drawing.Point(255, 13);
			this.cbSelectUser.Name = "cbSelectUser";
			this.cbSelectUser.Size = new System.Drawing.Size(120, 16);
			this.cbSelectUser.TabIndex = 17;
			this.cbSelectUser.Text = "只显示已勾选用户";
			this.cbSelectUser.UseVisualStyleBackColor = false;
			this.cbSelectUser.Visible = false;
			this.cbSelectUser.CheckedChanged += new System.EventHandler(this.cbSelectUser_CheckedChanged);
			// 
			// gbGroup
			// 
			this.gbGroup.BackColor = System.Drawing.Color.Transparent;
			this.gbGroup.DialogResult = System.Windows.Forms.DialogResult.None;
			this.gbGroup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.gbGroup.Location = new System.Drawing.Point(152, 12);
			this.gbGroup.Name = "gbGroup";
			this.gbGroup.Selected = false;
			this.gbGroup.SelectedBackColor = System.Drawing.Color.White;
			this.gbGroup.Size = new System.Drawing.Size(75, 23);
			this.gbGroup.TabIndex = 16;
			this.gbGroup.TabStop = false;
			this.gbGroup.Text = "  成员组";
			this.gbGroup.ToolTipText = null;
			this.gbGroup.Click += new System.EventHandler(this.gbGroup_Click);
			// 
			// gbUser
			// 
			this.gbUser.BackColor = System.Drawing.Color.Transparent;
			this.gbUser.DialogResult = System.Windows.Forms.DialogResult.None;
			this.gbUser.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.gbUser.Location = new System.Drawing.Point(77, 12);
			this.gbUser.Name = "gbUser";
			this.gbUser.Selected = false;
			this.gbUser.SelectedBackColor = System.Drawing.Color.White;
			this.gbUser.Size = new System.Drawing.Size(75, 23);
			this.gbUser.TabIndex = 15;
			this.gbUser.TabStop = false;
			this.gbUser.Text = "   用户";
			this.gbUser.ToolTipText = null;
			this.gbUser.Click += new System.EventHandler(this.gbUser_Click);
			// 
			// gbDepartment
			// 
			this.gbDepartment.BackColor = System.Drawing.Color.Transparent;
			this.gbDepartment.DialogResult = System.Windows.Forms.DialogResult.None;
			this.gbDepartment.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.gbDepartment.Location = new System.Drawing.Point(2, 12);
			this.gbDepartment.Name = "gbDepartment";
			this.gbDepartment.Selected = false;
			this.gbDepartment.SelectedBackColor = System.Drawing.Color.White;
			this.gbDepartment.Size = new System.Drawing.Size(75, 23);
			this.gbDepartment.TabIndex = 14;
			this.gbDepartment.TabStop = false;
			this.gbDepartment.Text = "   部门";
			this.gbDepartment.ToolTipText = null;
			this.gbDepartment.Click += new System.EventHandler(this.gbDepartment_Click);
			// 
			// skinLabel1
			// 
			this.skinLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.skinLabel1.AutoSize = true;
			this.skinLabel1.BackColor = System.Drawing.Color.Transparent;
			this.skinLabel1.BorderColor = System.Drawing.Color.White;
			this.skinLabel1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.skinLabel1.Location = new System.Drawing.Point(3, 426);
			this.skinLabel1.Name = "skinLabel1";
			this.skinLabel1.Size = new System.Drawing.Size(149, 12);
			this.skinLabel1.TabIndex = 19;
			this.skinLabel1.Text = "*建议只勾选100以内个用户";
			this.skinLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnSetAllPermission
			// 
			this.btnSetAllPermission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSetAllPermission.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
			this.btnSetAllPermission.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.btnSetAllPermission.DownBack = null;
			this.btnSetAllPermission.DrawType = CCWin.SkinControl.DrawStyle.None;
			this.btnSetAllPermission.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnSetAllPermission.ForeColor = System.Drawing.Color.White;
			this.btnSetAllPermission.Location = new System.Drawing.Point(622, 6);
			this.btnSetAllPermission.MouseBack = null;
			this.btnSetAllPermission.Name = "btnSetAllPermission";
			this.btnSetAllPermission.NormlBack = null;
			this.btnSetAllPermission.Size = new System.Drawing.Size(102, 23);
			this.btnSetAllPermission.TabIndex = 18;
			this.btnSetAllPermission.Text = "设置全部成员权限";
			this.btnSetAllPermission.UseVisualStyleBackColor = false;
			this.btnSetAllPermission.Click += new System.EventHandler(this.btnSetAllPermission_Click);
			// 
			// sPanlMain
			// 
			this.sPanlMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sPanlMain.BackColor = System.Drawing.Color.White;
			this.sPanlMain.Controls.Add(this.panel1);
			this.sPanlMain.Controls.Add(this.sPanelDepartment);
			this.sPanlMain.Controls.Add(this.sPanelGroup);
			this.sPanlMain.Controls.Add(this.userTreeViewDep);
			this.sPanlMain.Controls.Add(this.pageDataGridView1);
			this.sPanlMain.Controls.Add(this.sPanelUser);
			this.sPanlMain.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.sPanlMain.DownBack = null;
			this.sPanlMain.Location = new System.Drawing.Point(0, 36);
			this.sPanlMain.MouseBack = null;
			this.sPanlMain.Name = "sPanlMain";
			this.sPanlMain.NormlBack = null;
			this.sPanlMain.Size = new System.Drawing.Size(761, 380);
			this.sPanlMain.TabIndex = 13;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightGray;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 120);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(761, 1);
			this.panel1.TabIndex = 18;
			this.panel1.Visible = false;
			// 
			// sPanelDepartment
			// 
			this.sPanelDepartment.BackColor = System.Drawing.Color.Transparent;
			this.sPanelDepartment.Controls.Add(this.btnAddDep);
			this.sPanelDepartment.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.sPanelDepartment.Dock = System.Windows.Forms.DockStyle.Top;
			this.sPanelDepartment.DownBack = null;
			this.sPanelDepartment.Location = new System.Drawing.Point(0, 80);
			this.sPanelDepartment.MouseBack = null;
			this.sPanelDepartment.Name = "sPanelDepartment";
			this.sPanelDepartment.NormlBack = null;
			this.sPanelDepartment.Size = new System.Drawing.Size(761, 40);
			this.sPanelDepartment.TabIndex = 11;
			this.sPanelDepartment.Visible = false;
			// 
			// btnAddDep
			// 
			this.btnAddDep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
			this.btnAddDep.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.btnAddDep.DownBack = null;
			this.btnAddDep.DrawType = CCWin.SkinControl.DrawStyle.None;
			this.btnAddDep.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnAddDep.ForeColor = System.Drawing.Color.White;
			this.btnAddDep.Location = new System.Drawing.Point(27, 9);
			this.btnAddDep.MouseBack = null;
			this.btnAddDep.Name = "btnAddDep";
			this.btnAddDep.NormlBack = null;
			this.btnAddDep.Size = new System.Drawing.Size(68, 23);
			this.btnAddDep.TabIndex = 0;
			this.btnAddDep.Text = "+添加部门";
			this.btnAddDep.UseVisualStyleBackColor = false;
			this.btnAddDep.Click += new System.EventHandler(this.btnAddDep_Click);
			// 
			// sPanelGroup
			// 
			this.sPanelGroup.BackColor = System.Drawing.Color.Transparent;
			this.sPanelGroup.Controls.Add(this.panelGroupGroup);
			this.sPanelGroup.Controls.Add(this.btnAddGroup);
			this.sPanelGroup.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.sPanelGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.sPanelGroup.DownBack = null;
			this.sPanelGroup.Location = new System.Drawing.Point(0, 40);
			this.sPanelGroup.MouseBack = null;
			this.sPanelGroup.Name = "sPanelGroup";
			this.sPanelGroup.NormlBack = null;
			this.sPanelGroup.Size = new System.Drawing.Size(761, 40);
			this.sPanelGroup.TabIndex = 12;
			this.sPanelGroup.Visible = false;
			// 
			// panelGroupGroup
			// 
			this.panelGroupGroup.BackColor = System.Drawing.Color.White;
			this.panelGroupGroup.BorderColor = System.Drawing.Color.Gray;
			this.panelGroupGroup.Controls.Add(this.txtGroup);
			this.panelGroupGroup.Controls.Add(this.btnSearchGroup);
			this.panelGroupGroup.Controls.Add(this.skinButton3);
			this.panelGroupGroup.Controls.Add(this.skinButtonClearGroup);
			this.panelGroupGroup.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.panelGroupGroup.DownBack = null;
			this.panelGroupGroup.Location = new System.Drawing.Point(256, 7);
			this.panelGroupGroup.MouseBack = null;
			this.panelGroupGroup.Name = "panelGroupGroup";
			this.panelGroupGroup.NormlBack = null;
			this.panelGroupGroup.Size = new System.Drawing.Size(459, 27);
			this.panelGroupGroup.TabIndex = 18;
			// 
			// txtGroup
			// 
			this.txtGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtGroup.BackColor = System.Drawing.Color.White;
			this.txtGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtGroup.Font = new System.Drawing.Font("宋体", 9F);
			this.txtGroup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtGroup.Location = new System.Drawing.Point(21, 7);
			this.txtGroup.Margin = new System.Windows.Forms.Padding(0);
			this.txtGroup.MinimumSize = new System.Drawing.Size(4, 18);
			this.txtGroup.Name = "txtGroup";
			this.txtGroup.Size = new System.Drawing.Size(376, 14);
			this.txtGroup.TabIndex = 17;
			this.txtGroup.WaterColor = System.Drawing.Color.DarkGray;
			this.txtGroup.WaterText = "输入成员组名称";
			this.txtGroup.TextChanged += new System.EventHandler(this.txtGroup_TextChanged);
			this.txtGroup.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtGroup_KeyDown);
			// 
			// btnSearchGroup
			// 
			this.btnSearchGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSearchGroup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
			this.btnSearchGroup.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.btnSearchGroup.DownBack = null;
			this.btnSearchGroup.DrawType = CCWin.SkinControl.DrawStyle.None;
			this.btnSearchGroup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnSearchGroup.ForeColor = System.Drawing.Color.White;
			this.btnSearchGroup.Location = new System.Drawing.Point(421, 0);
			this.btnSearchGroup.MouseBack = null;
			this.btnSearchGroup.Name = "btnSearchGroup";
			this.btnSearchGroup.NormlBack = null;
			this.btnSearchGroup.Size = new System.Drawing.Size(38, 30);
			this.btnSearchGroup.TabIndex = 2;
			this.btnSearchGroup.Text = "搜索";
			this.btnSearchGroup.UseVisualStyleBackColor = false;
			this.btnSearchGroup.Click += new System.EventHandler(this.btnSearchGroup_Click);
			// 
			// skinButton3
			// 
			this.skinButton3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.skinButton3.BackColor = System.Drawing.Color.White;
			this.skinButton3.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.skinButton3.DownBack = null;
			this.skinButton3.DrawType = CCWin.SkinControl.DrawStyle.Img;
			this.skinButton3.Enabled = false;
			this.skinButton3.Image = global::MobileCloud.Properties.Resources.search;
			this.skinButton3.Location = new System.Drawing.Point(1, 5);
			this.skinButton3.MouseBack = null;
			this.skinButton3.Name = "skinButton3";
			this.skinButton3.NormlBack = null;
			this.skinButton3.Size = new System.Drawing.Size(20, 15);
			this.skinButton3.TabIndex = 16;
			this.skinButton3.UseVisualStyleBackColor = false;
			// 
			// skinButtonClearGroup
			// 
			this.skinButtonClearGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.skinButtonClearGroup.BackColor = System.Drawing.Color.White;
			this.skinButtonClearGroup.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.skinButtonClearGroup.DownBack = null;
			this.skinButtonClearGroup.DrawType = CCWin.SkinControl.DrawStyle.Img;
			this.skinButtonClearGroup.Image = global::MobileCloud.Properties.Resources.clearSearch;
			this.skinButtonClearGroup.Location = new System.Drawing.Point(400, 5);
			this.skinButtonClearGroup.MouseBack = null;
			this.skinButtonClearGroup.Name = "skinButtonClearGroup";
			this.skinButtonClearGroup.NormlBack = null;
			this.skinButtonClearGroup.Size = new System.Drawing.Size(20, 18);
			this.skinButtonClearGroup.TabIndex = 15;
			this.skinButtonClearGroup.UseVisualStyleBackColor = false;
			this.skinButtonClearGroup.Visible = false;
			this.skinButtonClearGroup.Click += new System.EventHandler(this.skinButtonClearGroup_Click);
			// 
			// btnAddGroup
			// 
			this.btnAddGroup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
			this.btnAddGroup.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.btnAddGroup.DownBack = null;
			this.btnAddGroup.DrawType = CCWin.SkinControl.DrawStyle.None;
			this.btnAddGroup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnAddGroup.ForeColor = System.Drawing.Color.White;
			this.btnAddGroup.Location = new System.Drawing.Point(27, 9);
			this.btnAddGroup.MouseBack = null;
			this.btnAddGroup.Name = "btnAddGroup";
			this.btnAddGroup.NormlBack = null;
			this.btnAddGroup.Size = new System.Drawing.Size(82, 23);
			this.btnAddGroup.TabIndex = 0;
			this.btnAddGroup.Text = "+添加成员组";
			this.btnAddGroup.UseVisualStyleBackColor = false;
			this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
			// 
			// sPanelUser
			// 
			this.sPanelUser.BackColor = System.Drawing.Color.Transparent;
			this.sPanelUser.Controls.Add(this.panelGroupUser);
			this.sPanelUser.Controls.Add(this.panelGroupDep);
			this.sPanelUser.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.sPanelUser.Dock = System.Windows.Forms.DockStyle.Top;
			this.sPanelUser.DownBack = null;
			this.sPanelUser.Location = new System.Drawing.Point(0, 0);
			this.sPanelUser.MouseBack = null;
			this.sPanelUser.Name = "sPanelUser";
			this.sPanelUser.NormlBack = null;
			this.sPanelUser.Size = new System.Drawing.Size(761, 40);
			this.sPanelUser.TabIndex = 15;
			// 
			// panelGroupUser
			// 
			this.panelGroupUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panelGroupUser.BackColor = System.Drawing.Color.Transparent;
			this.panelGroupUser.BorderColor = System.Drawing.Color.Gray;
			this.panelGroupUser.Controls.Add(this.btnSearchUser);
			this.panelGroupUser.Controls.Add(this.txtUser);
			this.panelGroupUser.Controls.Add(this.skinButton1);
			this.panelGroupUser.Controls.Add(this.skinButtonClearUser);
			this.panelGroupUser.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.panelGroupUser.DownBack = null;
			this.panelGroupUser.Location = new System.Drawing.Point(400, 6);
			this.panelGroupUser.MouseBack = null;
			this.panelGroupUser.Name = "panelGroupUser";
			this.panelGroupUser.NormlBack = null;
			this.panelGroupUser.Size = new System.Drawing.Size(324, 27);
			this.panelGroupUser.TabIndex = 17;
			// 
			// btnSearchUser
			// 
			this.btnSearchUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSearchUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
			this.btnSearchUser.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.btnSearchUser.DownBack = null;
			this.btnSearchUser.DrawType = CCWin.SkinControl.DrawStyle.None;
			this.btnSearchUser.ForeColor = System.Drawing.Color.White;
			this.btnSearchUser.Location = new System.Drawing.Point(283, 0);
			this.btnSearchUser.MouseBack = null;
			this.btnSearchUser.Name = "btnSearchUser";
			this.btnSearchUser.NormlBack = null;
			this.btnSearchUser.Size = new System.Drawing.Size(41, 30);
			this.btnSearchUser.TabIndex = 8;
			this.btnSearchUser.Text = "搜索";
			this.btnSearchUser.UseVisualStyleBackColor = false;
			this.btnSearchUser.Click += new System.EventHandler(this.btnSearchUser_Click);
			// 
			// txtUser
			// 
			this.txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtUser.BackColor = System.Drawing.Color.White;
			this.txtUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtUser.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.txtUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtUser.Location = new System.Drawing.Point(22, 7);
			this.txtUser.Margin = new System.Windows.Forms.Padding(0);
			this.txtUser.MinimumSize = new System.Drawing.Size(4, 18);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(234, 14);
			this.txtUser.TabIndex = 17;
			this.txtUser.WaterColor = System.Drawing.Color.DarkGray;
			this.txtUser.WaterText = "输入用户名称";
			this.txtUser.TextChanged += new System.EventHandler(this.txtUser_TextChanged);
			this.txtUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUser_KeyDown);
			// 
			// skinButton1
			// 
			this.skinButton1.BackColor = System.Drawing.Color.White;
			this.skinButton1.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.skinButton1.DownBack = null;
			this.skinButton1.DrawType = CCWin.SkinControl.DrawStyle.Img;
			this.skinButton1.Enabled = false;
			this.skinButton1.Image = global::MobileCloud.Properties.Resources.search;
			this.skinButton1.Location = new System.Drawing.Point(1, 5);
			this.skinButton1.MouseBack = null;
			this.skinButton1.Name = "skinButton1";
			this.skinButton1.NormlBack = null;
			this.skinButton1.Size = new System.Drawing.Size(20, 18);
			this.skinButton1.TabIndex = 16;
			this.skinButton1.UseVisualStyleBackColor = false;
			// 
			// skinButtonClearUser
			// 
			this.skinButtonClearUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.skinButtonClearUser.BackColor = System.Drawing.Color.White;
			this.skinButtonClearUser.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.skinButtonClearUser.DownBack = null;
			this.skinButtonClearUser.DrawType = CCWin.SkinControl.DrawStyle.Img;
			this.skinButtonClearUser.Image = global::MobileCloud.Properties.Resources.clearSearch;
			this.skinButtonClearUser.Location = new System.Drawing.Point(261, 4);
			this.skinButtonClearUser.MouseBack = null;
			this.skinButtonClearUser.Name = "skinButtonClearUser";
			this.skinButtonClearUser.NormlBack = null;
			this.skinButtonClearUser.Size = new System.Drawing.Size(20, 18);
			this.skinButtonClearUser.TabIndex = 15;
			this.skinButtonClearUser.UseVisualStyleBackColor = false;
			this.skinButtonClearUser.Visible = false;
			this.skinButtonClearUser.Click += new System.EventHandler(this.skinButtonClearUser_Click);
			// 
			// panelGroupDep
			// 
			this.panelGroupDep.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelGroupDep.BackColor = System.Drawing.Color.Transparent;
			this.panelGroupDep.BorderColor = System.Drawing.Color.Gray;
			this.panelGroupDep.Controls.Add(this.skinButtonSearch);
			this.panelGroupDep.Controls.Add(this.skinButtonClearDep);
			this.panelGroupDep.Controls.Add(this.txtDepName);
			this.panelGroupDep.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.panelGroupDep.DownBack = null;
			this.panelGroupDep.Location = new System.Drawing.Point(24, 7);
			this.panelGroupDep.MouseBack = null;
			this.panelGroupDep.Name = "panelGroupDep";
			this.panelGroupDep.NormlBack = null;
			this.panelGroupDep.Size = new System.Drawing.Size(290, 27);
			this.panelGroupDep.TabIndex = 15;
			// 
			// skinButtonSearch
			// 
			this.skinButtonSearch.BackColor = System.Drawing.Color.White;
			this.skinButtonSearch.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.skinButtonSearch.DownBack = null;
			this.skinButtonSearch.DrawType = CCWin.SkinControl.DrawStyle.Img;
			this.skinButtonSearch.Enabled = false;
			this.skinButtonSearch.Image = global::MobileCloud.Properties.Resources.search;
			this.skinButtonSearch.Location = new System.Drawing.Point(1, 5);
			this.skinButtonSearch.MouseBack = null;
			this.skinButtonSearch.Name = "skinButtonSearch";
			this.skinButtonSearch.NormlBack = null;
			this.skinButtonSearch.Size = new System.Drawing.Size(20, 18);
			this.skinButtonSearch.TabIndex = 16;
			this.skinButtonSearch.UseVisualStyleBackColor = false;
			this.skinButtonSearch.Click += new System.EventHandler(this.skinButtonSearch_Click);
			// 
			// skinButtonClearDep
			// 
			this.skinButtonClearDep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.skinButtonClearDep.BackColor = System.Drawing.Color.White;
			this.skinButtonClearDep.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.skinButtonClearDep.DownBack = null;
			this.skinButtonClearDep.DrawType = CCWin.SkinControl.DrawStyle.Img;
			this.skinButtonClearDep.Image = global::MobileCloud.Properties.Resources.clearSearch;
			this.skinButtonClearDep.Location = new System.Drawing.Point(265, 4);
			this.skinButtonClearDep.MouseBack = null;
			this.skinButtonClearDep.Name = "skinButtonClearDep";
			this.skinButtonClearDep.NormlBack = null;
			this.skinButtonClearDep.Size = new System.Drawing.Size(20, 18);
			this.skinButtonClearDep.TabIndex = 15;
			this.skinButtonClearDep.UseVisualStyleBackColor = false;
			this.skinButtonClearDep.Visible = false;
			this.skinButtonClearDep.Click += new System.EventHandler(this.skinButtonClearDep_Click);
			// 
			// txtDepName
			// 
			this.txtDepName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDepName.BackColor = System.Drawing.Color.White;
			this.txtDepName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtDepName.Font = new System.Drawing.Font("宋体", 9F);
			this.txtDepName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtDepName.Location = new System.Drawing.Point(22, 7);
			this.txtDepName.Margin = new System.Windows.Forms.Padding(0);
			this.txtDepName.MinimumSize = new System.Drawing.Size(4, 18);
			this.txtDepName.Name = "txtDepName";
			this.txtDepName.Size = new System.Drawing.Size(241, 14);
			this.txtDepName.TabIndex = 14;
			this.txtDepName.WaterColor = System.Drawing.Color.DarkGray;
			this.txtDepName.WaterText = "输入部门名称";
			this.txtDepName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtDepName_MouseClick);
			this.txtDepName.TextChanged += new System.EventHandler(this.txtDepName_TextChanged);
			this.txtDepName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDepName_KeyDown);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
			this.btnCancel.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.btnCancel.DownBack = null;
			this.btnCancel.DrawType = CCWin.SkinControl.DrawStyle.None;
			this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnCancel.ForeColor = System.Drawing.Color.White;
			this.btnCancel.Location = new System.Drawing.Point(681, 422);
			this.btnCancel.MouseBack = null;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.NormlBack = null;
			this.btnCancel.Size = new System.Drawing.Size(68, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(108)))), ((int)(((byte)(182)))));
			this.btnOk.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.btnOk.DownBack = null;
			this.btnOk.DrawType = CCWin.SkinControl.DrawStyle.None;
			this.btnOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnOk.ForeColor = System.Drawing.Color.White;
			this.btnOk.Location = new System.Drawing.Point(587, 422);
			this.btnOk.MouseBack = null;
			this.btnOk.Name = "btnOk";
			this.btnOk.NormlBack = null;
			this.btnOk.Size = new System.Drawing.Size(68, 23);
			this.btnOk.TabIndex = 11;
			this.btnOk.Text = "确定";
			this.btnOk.UseVisualStyleBackColor = false;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// skinPanel1
			// 
			this.skinPanel1.BackColor = System.Drawing.Color.Gainsboro;
			this.skinPanel1.Controls.Add(this.btnSetAllPermission);
			this.skinPanel1.Controls.Add(this.gbDepartment);
			this.skinPanel1.Controls.Add(this.gbUser);
			this.skinPanel1.Controls.Add(this.gbGroup);
			this.skinPanel1.Controls.Add(this.cbSelectUser);
			this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
			this.skinPanel1.DownBack = null;
			this.skinPanel1.Location = new System.Drawing.Point(0, 0);
			this.skinPanel1.MouseBack = null;
			this.skinPanel1.Name = "skinPanel1";
			this.skinPanel1.NormlBack = null;
			this.skinPanel1.Size = new System.Drawing.Size(780, 35);
			this.skinPanel1.TabIndex = 20;
			// 
			// userTreeViewDep
			// 
			this.userTreeViewDep.CheckBoxes = false;
			this.userTreeViewDep.Location = new System.Drawing.Point(25, 41);
			this.userTreeViewDep.Name = "userTreeViewDep";
			this.userTreeViewDep.Size = new System.Drawing.Size(287, 117);
			this.userTreeViewDep.TabIndex = 16;
			this.userTreeViewDep.Visible = false;
			this.userTreeViewDep.NodeMouseClicked += new UserTreeViewNew.NodeMouseClick(this.userTreeViewDep_NodeMouseClicked);
			this.userTreeViewDep.MouseLeave += new System.EventHandler(this.userTreeViewDep_MouseLeave);
			// 
			// pageDataGridView1
			// 
			this.pageDataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pageDataGridView1.AutoSize = true;
			this.pageDataGridView1.Callback = null;
			this.pageDataGridView1.CallType = 0;
			this.pageDataGridView1.CompanyLibPermissionList = null;
			this.pageDataGridView1.DepartmentList = null;
			this.pageDataGridView1.ForeColor = System.Drawing.Color.Black;
			this.pageDataGridView1.GroupId = "";
			this.pageDataGridView1.Location = new System.Drawing.Point(3, 41);
			this.pageDataGridView1.MemList = null;
			this.pageDataGridView1.Name = "pageDataGridView1";
			this.pageDataGridView1.PageCurrent = 0;
			this.pageDataGridView1.PermissionList = null;
			this.pageDataGridView1.Size = new System.Drawing.Size(757, 335);
			this.pageDataGridView1.TabIndex = 17;
			this.pageDataGridView1.TreeType = 2;
			// 
			// MemberControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.skinLabel1);
			this.Controls.Add(this.skinPanel1);
			this.Controls.Add(this.sPanlMain);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Name = "MemberControl";
			this.Size = new System.Drawing.Size(761, 450);
			((System.ComponentModel.ISupportInitialize)(this.gbGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbDepartment)).EndInit();
			this.sPanlMain.ResumeLayout(false);
			this.sPanlMain.PerformLayout();
			this.sPanelDepartment.ResumeLayout(false);
			this.sPanelGroup.ResumeLayout(false);
			this.panelGroupGroup.ResumeLayout(false);
			this.panelGroupGroup.PerformLayout();
			this.sPanelUser.ResumeLayout(false);
			this.panelGroupUser.ResumeLayout(false);
			this.panelGroupUser.PerformLayout();
			this.panelGroupDep.ResumeLayout(false);
			this.panelGroupDep.PerformLayout();
			this.skinPanel1.ResumeLayout(false);
			this.skinPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Stored by ActionCallback case 5 and passed to the create-group dialog on the 153 reply.
		/// </summary>
		private string groupName = "";

		private string groupId = "";

		private List<FileSharePermissionView> permissionList;

		private List<CompanyLibPermission> companyLibPermissionList;

		private List<DepartmetnTreeNode> list;

		private int setType;

		private int callType;

		private int dialogType;

		private IActionCallback actCallback;

		private NorsarelFileInfo file = new NorsarelFileInfo();

		/// <summary>
		/// True until the user or group tab is clicked; while true, DisplayUserData seeds the grid
		/// from permissionList and groupId.
		/// </summary>
		private bool isFirstLoadData = true;

		private IContainer components;

		private SkinLabel skinLabel1;

		private SkinPanel sPanelUser;

		private SkinButton btnSearchUser;

		private SkinButton btnSetAllPermission;

		/// <summary>
		/// Show-checked-only filter whose caption carries the current checked count.
		/// </summary>
		private MyCheckBox cbSelectUser;

		private SkinPanel sPanelGroup;

		private GlassButton gbGroup;

		private GlassButton gbUser;

		private GlassButton gbDepartment;

		private SkinPanel sPanlMain;

		/// <summary>
		/// Department picker tree shown under the department search box; the department and group
		/// tabs hide it.
		/// </summary>
		private UserTreeViewNew userTreeViewDep;

		private SkinPanel sPanelDepartment;

		private SkinButton btnAddDep;

		private SkinButton btnCancel;

		private SkinButton btnOk;

		private SkinButton btnSearchGroup;

		private SkinButton btnAddGroup;

		/// <summary>
		/// Paged grid holding the displayed rows; in the general call type it keeps the selection
		/// list that btnOk reads back.
		/// </summary>
		private PageDataGridView pageDataGridView1;

		private Panel panel1;

		private SkinPanel panelGroupDep;

		private WaterTextBox txtDepName;

		private SkinButton skinButtonSearch;

		private SkinButton skinButtonClearDep;

		private SkinPanel panelGroupUser;

		private SkinButton skinButton1;

		private SkinButton skinButtonClearUser;

		private WaterTextBox txtUser;

		private SkinPanel panelGroupGroup;

		private WaterTextBox txtGroup;

		private SkinButton skinButton3;

		private SkinButton skinButtonClearGroup;

		private SkinPanel skinPanel1;
	}
}

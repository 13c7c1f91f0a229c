/*
 * Applies one downstream command, a change reported from the remote side, to the local sync folder
 * of a SyncFoldUnit. ExecuteCommand first checks the root path and the backup or limited-time
 * gate. It then dispatches on DownEventType to a download, delete, move, rename or local-path
 * rescan, each performed through the parent unit. Every outcome that needs another attempt goes
 * back into the parent's SyncThread.DownstreamQ as a cloned command. A FileOccupied result goes to
 * the pending queue, and a Failed result with CanRedo goes to the failed queue.
 */
using log4net;
using MobileCloud;
using MobileCloud.SyncFile.Context;
using MobileCloud.SyncFile.Disk;
using System;

namespace MobileCloud.SyncFile.Exe.Downstream
{
	internal class DownstreamCommandProcessor
	{
		public class Builder
		{
			public Builder(FileSystemListener generator)
			{
			}
		}

		/// <summary>
		/// Supplies every lookup and file operation used here, plus the SyncThread whose
		/// DownstreamQ receives re-queued commands.
		/// </summary>
		private SyncFoldUnit parent;

		private static ILog log = LogManager.GetLogger(typeof(DownstreamCommandProcessor));

		public DownstreamCommandProcessor(SyncFoldUnit parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// Returns nothing; results show only as clones re-enqueued on DownstreamQ, so changes to
		/// retry count or event type apply to the copy rather than the command passed in.
		/// </summary>
		public void ExecuteCommand(DownstreamCommand command)
		{
			SyncResult syncResult;
			try
			{
				if (DownstreamCommandProcessor.log.IsDebugEnabled)
				{
					DownstreamCommandProcessor.log.Debug("Begin to execute downstream command: " + command);
				}
				// With an invalid root path the command is dropped and nothing is re-queued.
				if (!this.parent.CheckRootPathValid())
				{
					return;
				}
				// Commands run for a backup folder, or when Program.SYNC_LIMITED_TIME_BOOLEAN is
				// false; a non-backup folder with that flag true skips the command without
				// re-queuing it.
				if ((this.parent.IsBackup ? true : !Program.SYNC_LIMITED_TIME_BOOLEAN))
				{
					// Changed and Created both fall to the last branch and are handled as a
					// download.
					if ((command.DownEventType == DownEventType.Changed ? false : command.DownEventType != DownEventType.Created))
					{
						if (command.DownEventType != DownEventType.Deleted)
						{
							if (command.DownEventType != DownEventType.Moved)
							{
								if (command.DownEventType == DownEventType.Renamed)
								{
									FileObject fileObject = this.parent.SearchFileObject(command.ParentId, command.FileId);
									// The file is unknown locally, so after refreshing its info
									// the rename becomes a fresh Changed download with
									// FailedRetryCount reset to 0, added through plain Enqueue
									// rather than the failed queue.
									if (fileObject == null)
									{
										this.parent.UpdateFileObjInfo(command.ParentId, command.FileId);
										DownstreamCommand downstreamCommand1 = command.Clone();
										downstreamCommand1.FailedRetryCount = 0;
										downstreamCommand1.DownEventType = DownEventType.Changed;
										this.parent.SyncThread.DownstreamQ.Enqueue(downstreamCommand1);
									}
									else
									{
										// Without an OldName in the command, the name currently
										// recorded on the local object is taken as the name to
										// rename from.
										if (string.IsNullOrEmpty(command.OldName))
										{
											command.OldName = fileObject.FileName;
										}
										this.parent.UpdateFileObjInfo(command.ParentId, command.FileId);
										SyncResult syncResult1 = this.parent.RenameLocalFile(command.ParentId, command.FileId, command.OldName, command.NewName);
										if (syncResult1 == SyncResult.FileOccupied)
										{
											this.parent.SyncThread.DownstreamQ.EnqueuePendingCommand(command.Clone());
										}
										else if ((syncResult1 != SyncResult.FileNotExists ? false : command.CanRedo()))
										{
											DownstreamCommand downstreamCommand = command.Clone();
											downstreamCommand.FailedRetryCount++;
											downstreamCommand.DownEventType = DownEventType.Changed;
											this.parent.SyncThread.DownstreamQ.EnqueueFailedCommand(downstreamCommand);
										}
										else if ((syncResult1 != SyncResult.Failed ? false : command.CanRedo()))
										{
											FileObject fileObject1 = this.parent.SearchFoldObject(command.ParentId);
											if (fileObject1 != null)
											{
												DownstreamCommand downstreamCommand2 = command.Clone();
												downstreamCommand2.DownEventType = DownEventType.SyncAnAbsPath;
												downstreamCommand2.NorsarelSyncFilePath = System.IO.Path.Combine(fileObject1.LocalPath, command.OldName);
												this.parent.SyncThread.DownstreamQ.EnqueueFailedCommand(downstreamCommand2);
												DownstreamCommand downstreamCommand3 = command.Clone();
												downstreamCommand3.DownEventType = DownEventType.SyncAnAbsPath;
												downstreamCommand3.NorsarelSyncFilePath = System.IO.Path.Combine(fileObject1.LocalPath, fileObject.FileName);
												this.parent.SyncThread.DownstreamQ.EnqueueFailedCommand(downstreamCommand3);
											}
										}
									}
								}
								else if (command.DownEventType == DownEventType.SyncAnAbsPath)
								{
									// NorsarelSyncFilePath is a local path; the file test comes
									// first, so a path that is gone from disk but still recorded
									// as a file object is still passed to SyncFile_Up.
									string norsarelSyncFilePath = command.NorsarelSyncFilePath;
									FileObject fileObject2 = this.parent.SearchFileObject(norsarelSyncFilePath);
									if ((System.IO.File.Exists(norsarelSyncFilePath) ? true : (fileObject2 == null ? false : fileObject2.IsFile())))
									{
										SyncResult syncResult2 = this.parent.SyncFile_Up(norsarelSyncFilePath);
										if (syncResult2 == SyncResult.FileOccupied)
										{
											this.parent.SyncThread.DownstreamQ.EnqueuePendingCommand(command.Clone());
										}
										else if ((syncResult2 != SyncResult.Failed ? false : command.CanRedo()))
										{
											DownstreamCommand downstreamCommand4 = command.Clone();
											downstreamCommand4.FailedRetryCount++;
											this.parent.SyncThread.DownstreamQ.EnqueueFailedCommand(downstreamCommand4);
										}
									}
									else if ((System.IO.Directory.Exists(norsarelSyncFilePath) ? true : (fileObject2 == null ? false : fileObject2.IsFold())))
									{
										SyncResult syncResult3 = this.parent.SyncScanFold(norsarelSyncFilePath);
										if (syncResult3 == SyncResult.FileOccupied)
										{
											this.parent.SyncThread.DownstreamQ.EnqueuePendingCommand(command.Clone());
										}
										else if ((syncResult3 != SyncResult.Failed ? false : command.CanRedo()))
										{
											DownstreamCommand downstreamCommand5 = command.Clone();
											downstreamCommand5.FailedRetryCount++;
											this.parent.SyncThread.DownstreamQ.EnqueueFailedCommand(downstreamCommand5);
										}
									}
								}
							}
							else
							{
								// Object info is refreshed before the move so MoveLocalFile works
								// from current data.
								this.parent.UpdateFileObjInfo(command.ParentId, command.FileId);
								syncResult = this.parent.MoveLocalFile(command.ParentId, command.FileId, command.TargetParentId);
								if (syncResult == SyncResult.FileOccupied)
								{
									this.parent.SyncThread.DownstreamQ.EnqueuePendingCommand(command.Clone());
								}
								else if ((syncResult != SyncResult.Failed ? false : command.CanRedo()))
								{
									FileObject fileObject3 = this.parent.SearchFoldObject(command.ParentId);
									FileObject fileObject4 = this.parent.SearchFoldObject(command.TargetParentId);
									if ((fileObject3 == null ? false : fileObject4 != null))
									{
										DownstreamCommand downstreamCommand6 = command.Clone();
										downstreamCommand6.DownEventType = DownEventType.SyncAnAbsPath;
										downstreamCommand6.NorsarelSyncFilePath = fileObject3.LocalPath;
										this.parent.SyncThread.DownstreamQ.EnqueueFailedCommand(downstreamCommand6);
										DownstreamCommand downstreamCommand7 = command.Clone();
										downstreamCommand7.DownEventType = DownEventType.SyncAnAbsPath;
										downstreamCommand7.NorsarelSyncFilePath = fileObject4.LocalPath;
										this.parent.SyncThread.DownstreamQ.EnqueueFailedCommand(downstreamCommand7);
									}
								}
							}
						}
						else
						{
							// The delete result follows the common pattern: pending on
							// FileOccupied, retried with the count raised on Failed while CanRedo
							// allows.
							syncResult = this.parent.DeleteLocalFile(command.ParentId, command.FileId);
							if (syncResult == SyncResult.FileOccupied)
							{
								this.parent.SyncThread.DownstreamQ.EnqueuePendingCommand(command.Clone());
							}
							else if ((syncResult != SyncResult.Failed ? false : command.CanRedo()))
							{
								DownstreamCommand downstreamCommand8 = command.Clone();
								downstreamCommand8.FailedRetryCount++;
								this.parent.SyncThread.DownstreamQ.EnqueueFailedCommand(downstreamCommand8);
							}
						}
					}
					else
					{
						// Changed and Created refresh the object's info before SyncFile_Down
						// downloads it into the local folder.
						this.parent.UpdateFileObjInfo(command.ParentId, command.FileId);
						syncResult = this.parent.SyncFile_Down(command.ParentId, command.FileId);
						if (syncResult == SyncResult.FileOccupied)
						{
							this.parent.SyncThread.DownstreamQ.EnqueuePendingCommand(command.Clone());
						}
						else if ((syncResult != SyncResult.Failed ? false : command.CanRedo()))
						{
							DownstreamCommand downstreamCommand9 = command.Clone();
							downstreamCommand9.FailedRetryCount++;
							this.parent.SyncThread.DownstreamQ.EnqueueFailedCommand(downstreamCommand9);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}

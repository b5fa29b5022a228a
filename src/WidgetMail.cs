/*
 * Keeps the player's mailbox. ReceiveMail merges mail fetched by GetMails into the stored list,
 * skips IDs already held or listed in the DeletedMails preference, trims the list to 20 and saves
 * it. The Mails setter resets the per-row fold flags and calls UpdateWidget, which sorts the mails
 * by descending ID, rebuilds one ContainerMail row per mail and resizes the scroll area through
 * ResetRect. Delete and FoldUp take row indices, so mails, mailFold and containers must stay in
 * step under the same indexing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ClientUse;

public class WidgetMail : WidgetWindowBase {

	public static WidgetMail Instance;
	public UILabel mailCount;
	
	Mails mails = new Mails();
	
	/// <summary>
	/// Holds one flag per mail, in the same order as mails, and UpdateWidget uses it to reopen rows
	/// that were expanded before a rebuild.
	/// </summary>
	List<bool> mailFold = new List<bool>();
	
	public GameObject noMail;
	
	public Transform containerMail;
	List<Transform> containers = new List<Transform>();
	
	public UIWidget moveRect;
	
	public Mails Mails{
		set{
			mails = value;
			
			mailFold.Clear();
			
			for (int i = 0; i < value.Count; i++) {
				mailFold.Add(false);
			}
			
			UpdateWidget();
			
		}
	}
	
	
	public void GetMails(){
		
		// Requests mail using the stored player id and key, with ReceiveMail running as the
		// callback.
		MyService.Instance.ReceiveMailAsyc(ContainerWidgets.Instance.Id,ContainerWidgets.Instance.IdKey.ToString(),ReceiveMail,20);
		
		
	}
	
	void ReceiveMail(object o){
		
		// Replies that arrive outside the main scene are ignored.
		if(Application.loadedLevelName != "main")
			return;
		
		
		if(o != null && !String.IsNullOrEmpty(o.ToString())){
		
			mails = Mails.Read();
			
			ArrayList receivedMails = TableParams.DecodeFromString2ArrayList_noEncypt(o.ToString());
			
			
			if(receivedMails != null && receivedMails.Count > 0){
			
			
				
				foreach (object item in receivedMails) {
					
					
					Hashtable mail = item as Hashtable;
					
					int id = int.Parse(mail["id"].ToString());
					string title = mail["title"].ToString();
					string content = mail["content"].ToString();	
					
					
					
					
					Hashtable table_items = mail["items"] as Hashtable;
					Items[] items = null;
					
					if(table_items != null && table_items.Count > 0){
						
						items = new Items[table_items.Count];
						
						
						int j = 0;
						
						
						ICollection keys = table_items.Keys;
						
						foreach (var key  in keys) {
							
							
							// Each entry of the items table maps a numeric key to a numeric value,
							// and each pair becomes one Items.
							items[j] = new Items(int.Parse(key.ToString()),int.Parse(table_items[key].ToString()));
							
							j++;
							
							
							
							
						}
						
					}
					
					
					
					
					
					Mail mail_data = new Mail(id,title,content,items);
					
					
					// The deleted flag ends up true when the ID is already in the list or was
					// removed earlier, so a mail the server sends again is not added twice.
					bool deleted = false;
					if(mails != null && mails.Count > 0){
						foreach (var m in mails) {
							if(m.ID == mail_data.ID){
								
								deleted = true;
							}
						}
						
					}
					
					// DeletedMails holds comma-separated IDs starting with the default 0, for
					// example "0,12,15", and empty pieces are dropped before int.Parse.
					string[] hasDelMails = PlayerPrefs.GetString("DeletedMails","0").Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
					
					foreach (var m in hasDelMails) {
						
						if(int.Parse(m) == mail_data.ID){
							
							deleted = true;
							
						}
						
					}
					
					List<int> deleteList = new List<int>();
					
					if(!deleted){
						mails.Add(mail_data);
						
						deleteList.Add(mail_data.ID);
					}
					
					MyService.Instance.HasUsedMailsAsyc(10f,deleteList.ToArray());
					
					
					
					
					
				}
				
				
				
				// Beyond 20 mails, entries are removed from the front and each removed ID is
				// appended to DeletedMails, so later fetches skip it.
				if(mails.Count > 20){
					
					while (mails.Count > 20) {
						
						PlayerPrefs.SetString("DeletedMails",PlayerPrefs.GetString("DeletedMails","0") + "," + mails[0].ID);
						mails.RemoveAt(0);
					}
					
					
				}
				
				
				
				Mails.Save();
				
				this.Mails = mails;
				
				
			}
		}
		
		RecalMailCount();
		
		UpdateWidget();
	}
	
	
	int CompareMails(Mail a,Mail b){
		
		// Orders larger IDs first: comparing a=3 with b=7 gives 4, which is greater than 0, so 7
		// sorts ahead of 3.
		return b.ID - a.ID;
	}
	
	protected override void Awake(){
		base.Awake();
		Instance = this;
	}
	public void RecalMailCount(){
		
		int count = 0;
		
		foreach (var item in mails) {
			if(!item.HasRead)
				count ++;
		}
		
		mailCount.text = count.ToString();
		
		// The count label's grandparent is the mail button, which is shown whenever this method
		// runs, while the label's parent badge shows only when there is unread mail.
		GameObject mailButton = mailCount.transform.parent.parent.gameObject;
		
		if(!mailButton.activeSelf)
			mailButton.SetActive(true);
		
		mailCount.transform.parent.gameObject.SetActive(count != 0);
	}
	
	public void ResetRect(){
		
		// The height is 50, plus 50 per row, plus the text height of each expanded row, with a
		// minimum of 358. Example: three rows with one expanded at text height 120 gives 320,
		// which is clamped to 358.
		int size = 50;
		
		foreach (var item in containers) {
			
			if(!item.GetComponent<ContainerMail>().IsFoldUp){
				size += 50;
			}
			else{
				size += 50 + item.GetComponent<ContainerMail>().textWindow.height;
			}
			
			
		}
		
		moveRect.height = Mathf.Clamp(size,358,int.MaxValue);
		
		UIDragObject[] drags = GetComponentsInChildren<UIDragObject>();
		
		// Each drag handler below this widget gets moveRect set again as its content rect after
		// the resize.
		foreach (var item in drags) {
			item.contentRect = null;
			item.contentRect = moveRect;
		}
		
	}
	
	public void FoldUp(int index,bool isFold){
		
		mailFold[index] = isFold;
	}
	
	protected override void Start (){
		base.Start ();
	}
	
	public override void Show (){
		base.Show ();
		
		Mails = Mails.Read();
		
	}
	
	public void Delete(int index){
		
		
		
		// Each row links to the row above it through ContainerMail.parent. The row after the
		// deleted one is relinked to the row before it, or unlinked when the first row goes, and
		// is then moved up by one 50-unit row.
		if(index < mails.Count - 1 && index > 0){
			containers[index+1].GetComponent<ContainerMail>().parent = containers[index-1];
		}
		else if(index == 0 && mails.Count > 1){
			containers[1].GetComponent<ContainerMail>().parent = null;
		}
		
		if(index < mails.Count - 1){
			containers[index + 1].localPosition += new Vector3(0,50,0);
		}
		
		
		
		// Recording the ID keeps ReceiveMail from adding this mail back.
		PlayerPrefs.SetString("DeletedMails",PlayerPrefs.GetString("DeletedMails","0") + "," + mails[index].ID);
		
		mails.RemoveAt(index);
		
		mailFold.RemoveAt(index);
		
		
		UpdateWidget();
		
		RecalMailCount();
		
		Mails.Save();
		
		
		
	}
	
	void UpdateWidget(){
		
		mails.Sort(CompareMails);
		
		// All rows are destroyed and recreated on every update, so indices passed to Delete and
		// FoldUp refer to the latest sorted order.
		if(containers.Count > 0)
			foreach (var item in containers) {
				Destroy(item.gameObject);
			}
		
		containers.Clear();
		
		if(mails == null || mails.Count == 0){
			noMail.SetActive(true);
		}
		else{
			noMail.SetActive(false);
			
			
			for (int i = 0; i < mails.Count; i++) {
				
				GameObject go = Instantiate(containerMail.gameObject) as GameObject;
				go.transform.parent = containerMail.parent;
				go.transform.localScale = Vector3.one;
				// Rows step down 50 units from -54, so row 0 sits at -54 and row 2 at -154.
				go.transform.localPosition = new Vector3(0,-54 - 50 * i);
				
				go.SetActive(true);
				
				containers.Add(go.transform);
				
				ContainerMail cm = containers[i].GetComponent<ContainerMail>();
				
				if(i > 0){
					cm.parent = containers[i-1];
				}
				
				cm.Mail = mails[i];
				cm.Index = i;
			
				if(mailFold != null && mailFold.Count != 0 && mailFold[i])
					cm.FoldUpNow();
				
			}
			
		}
		
		ResetRect();
		moveRect.transform.localPosition = new Vector3(0,179,0);
	}
	
	
	
}

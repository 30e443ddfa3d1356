/*
 * Holds an account's actions and removes them by exact runtime type. InitSystemActions lets the
 * attached interest calculator register its action on the account. Statement also uses
 * RemoveObjectsOfType to prune its event lists.
 */
using System;
using System.Collections;

namespace BrariRen.AccountCore
{
	/// <summary>
	/// Summary description for Account.
	/// </summary>
	public class Account
	{
		public ArrayList Actions { get {return m_Actions;} }
		public InterestCalculator InterestCalc
		{
			get{return m_InterestCalc;}
			set{m_InterestCalc = value;}
		}

		private InterestCalculator m_InterestCalc;

		public void InitSystemActions()
		{
			if (InterestCalc != null)
			{
				InterestCalc.AddInterestCalcAction(this);
			}
		}

		public int RemoveActionsOfType(Type typeAction)
		{
			int ret = RemoveObjectsOfType(Actions, typeAction);
			return ret;
		}
		public void RemoveAction(Action actionRemoved)
		{
			Actions.Remove(actionRemoved);
		}

		internal int RemoveObjectsOfType(ArrayList ItemList, Type typeAction)
		{
			int ret = 0;

			// Walks backwards so RemoveAt never shifts an item not yet visited; only exact type
			// matches are removed, not subclasses.
			for (int i=ItemList.Count-1;i>=0;i--)
			{
				if (ItemList[i].GetType() == typeAction)
				{
					OnRemoveObject(ItemList[i]);
					ItemList.RemoveAt(i);
					ret++;
				}
			}
			return ret;
		}
		protected virtual void OnRemoveObject(Object objectBeingRemoved){}

		protected User m_Owner;
		protected ArrayList m_Actions = new ArrayList();
	}
}

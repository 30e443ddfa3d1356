/*
 * Base for anything that puts dated events onto a statement: subclasses override AddEvents to add
 * their events, reading Account, Frequency and amounts from here. The base AddEvents adds nothing
 * and returns false.
 */
using System;

namespace BrariRen.AccountCore
{
	/// <summary>
	/// Summary description for Action.
	/// </summary>
	public abstract class Action
	{
		public event EventHandler GrossAmountChanged;

		protected virtual void OnGrossAmountChanged()
		{
			if (GrossAmountChanged != null)
				GrossAmountChanged(this, new EventArgs());
		}

		public Frequency	Frequency
		{
			get {return m_Frequency;}
			set {m_Frequency = value;}
		}

		public Account Account
		{
			get {return m_Account;}
			set {m_Account = value;}
		}

		/// <summary>
		/// Statement calls this on every action in the account, then sorts all the events together.
		/// </summary>
		public virtual bool AddEvents(Statement theStatement)
		{
			return false;
		}
		public string Name
		{
			get {return m_Name;}
			set {m_Name = value;}
		}
		public string Description
		{
			get {return m_Description;}
			set {m_Description = value;}
		}
		public double NetAmount
		{
			get {return m_dblNet;}
			set {m_dblNet = value;}
		}
		public double TaxAmount
		{
			get {return m_dblTax;}
			set {m_dblTax = value;}
		}
		public double GrossAmount
		{
			get {return m_dblGross;}
			set 
			{
				// Raises GrossAmountChanged only on a real change, so setting the same amount
				// twice fires once.
				if (value != m_dblGross)
				{
					m_dblGross = value;
					OnGrossAmountChanged();
				}

			}
		}

		protected Account			m_Account;
		protected Frequency			m_Frequency;
		private string				m_Name;
		private string				m_Description;
        private Payee               m_Payee;
        private Category            m_Category;

		double				m_dblNet = 0;
		double				m_dblTax = 0;
		double				m_dblGross = 0;
	}
}

/*
 * Maps an Owner table and a Payment table to plain classes and links them through one
 * DataRelation. The tests pull rows into objects, push a new object back as a row, and follow
 * later row edits. Failure cases check that a refused push leaves the mapping usable, that an
 * orphan row can be deleted, and that an empty reference can be pushed. Each test gets a fresh
 * DataSet and manager, so no test sees another's changes.
 */
using System;
using System.Collections;
using System.Data;
using BrariRen.Data;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class MappingManagerBaseTests
	{
		/// <summary>
		/// Payments is filled from child rows on the parent side; Latest is the single-object
		/// reference used by the last test.
		/// </summary>
		public class Owner
		{
			public int Id { get; set; }
			public string Name { get; set; }
			public ArrayList Payments { get; } = new ArrayList();
			public Payment Latest { get; set; }
		}

		public class Payment
		{
			public int Id { get; set; }
			public double Amount { get; set; }
			public Owner Owner { get; set; }
		}

		DataSet data = new DataSet();
		MappingManagerBase manager = new MappingManagerBase();

		public MappingManagerBaseTests()
		{
			DataTable owners = data.Tables.Add("Owner");
			owners.Columns.Add("Id", typeof(int)).AutoIncrement = true;
			owners.Columns.Add("Name", typeof(string));
			DataTable payments = data.Tables.Add("Payment");
			payments.Columns.Add("Id", typeof(int)).AutoIncrement = true;
			payments.Columns.Add("OwnerId", typeof(int));
			payments.Columns.Add("Amount", typeof(double));
			// Links Owner.Id to Payment.OwnerId; the manager uses this relation to resolve
			// Owner.Payments and Payment.Owner.
			DataRelation relation = data.Relations.Add("Owner_Payment", owners.Columns["Id"], payments.Columns["OwnerId"]);
			owners.Rows.Add(1, "Ann");
			owners.Rows.Add(2, "Bob");
			// Null for the AutoIncrement Id lets the table generate it; both payments belong to
			// owner 1.
			payments.Rows.Add(null, 1, 10.5);
			payments.Rows.Add(null, 1, 20.0);
			// Accepting changes leaves every row Unchanged, so an Added state later can come only
			// from a push.
			data.AcceptChanges();

			manager.AddTableTypeMapping(owners, typeof(Owner));
			manager.AddTableTypeMapping(payments, typeof(Payment));
			manager.AddReferenceProperties(relation, typeof(Owner).GetProperty("Payments"), typeof(Payment).GetProperty("Owner"));
		}

		[Fact]
		public void PullsRowsWithTheirChildrenIntoObjects()
		{
			// Objects come back in row order: Ann, then Bob with no payment rows.
			object[] owners = manager.PullData(data.Tables["Owner"]);

			Owner ann = (Owner)owners[0];
			Assert.Equal("Ann", ann.Name);
			Assert.Empty(((Owner)owners[1]).Payments);
			Assert.Equal(2, ann.Payments.Count);
			Payment second = (Payment)ann.Payments[1];
			Assert.Equal(20.0, second.Amount);
			Assert.Same(ann, second.Owner);
			// The pulled object and the one looked up by row must be the same instance.
			Assert.Same(second, manager.GetObjectForRow(data.Tables["Payment"].Rows[1]));
		}

		[Fact]
		public void PushesANewObjectAsARowUnderItsParentAndFollowsRowChanges()
		{
			Owner bob = (Owner)manager.PullData(data.Tables["Owner"])[1];
			Payment added = new Payment { Amount = 7.25, Owner = bob };
			object announced = null;
			manager.MappedObjectChanged += (s, e) => announced = e.MappedObject;

			manager.PushData(added, false);

			DataRow row = manager.GetRowForObject(added);
			Assert.Equal(DataRowState.Added, row.RowState);
			// The foreign key 2 is taken from Bob's row through the Owner reference.
			Assert.Equal(2, row["OwnerId"]);
			Assert.Equal(7.25, row["Amount"]);
			// The table's generated Id is copied back onto the object.
			Assert.Equal(row["Id"], added.Id);
			Assert.Same(added, announced);
			// A later edit to the row reaches the mapped object.
			row["Amount"] = 9.0;
			Assert.Equal(9.0, added.Amount);
		}

		[Fact]
		public void FailedPushesEmptyReferencesAndOrphanRowsLeaveTheMappingWorking()
		{
			// a push refused for its missing owner does not stop later pulls
			Assert.Throws<InvalidOperationException>(() => manager.PushData(new Payment { Amount = 1 }, false));
			Assert.NotNull(manager.PullData(data.Tables["Owner"]));

			// a payment row without an owner row is deleted
			DataRow orphan = data.Tables["Payment"].Rows.Add(null, null, 5.0);
			// An Unchanged row is marked Deleted by DataRow.Delete; an Added row would instead be
			// detached.
			orphan.AcceptChanges();
			manager.DeleteData(manager.GetObjectForRow(orphan));
			Assert.Equal(DataRowState.Deleted, orphan.RowState);

			// an owner whose single-object reference is empty is pushed alone
			MappingManagerBase single = new MappingManagerBase();
			single.AddTableTypeMapping(data.Tables["Owner"], typeof(Owner));
			single.AddTableTypeMapping(data.Tables["Payment"], typeof(Payment));
			// Latest is a single reference, not a list; left null, it gives the push no payment to
			// write.
			single.AddReferenceProperties(data.Relations[0], typeof(Owner).GetProperty("Latest"), typeof(Payment).GetProperty("Owner"));
			Owner cy = new Owner { Name = "Cy" };
			single.PushData(cy, true);
			Assert.Equal("Cy", single.GetRowForObject(cy)["Name"]);
		}
	}
}

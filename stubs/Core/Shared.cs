// Stand-in for outside code (the control suite's shared base types), written from this project's callers.
using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Shared
{
	public abstract class DisposableObject
	{
		/// <summary>True when the type's assembly is signed with the same public key as this one.</summary>
		public static bool HasSamePublicKey(Type type)
		{
			byte[] mine = typeof(DisposableObject).Assembly.GetName().GetPublicKey();
			byte[] theirs = type.Assembly.GetName().GetPublicKey();
			if (mine == null || theirs == null || mine.Length == 0 || mine.Length != theirs.Length)
				return false;
			for (int i = 0; i < mine.Length; i++)
				if (mine[i] != theirs[i])
					return false;
			return true;
		}
	}

	/// <summary>Describes a product a component ships with.</summary>
	public abstract class UltraProductInfoBase { }

	public class UltraProductInfo : UltraProductInfoBase
	{
		public UltraProductInfo(string name, string registryName, string productCode, Guid productId, bool isSuite, byte majorVersion, byte minorVersion)
		{
		}
	}

	/// <summary>Metadata: the products a component is licensed with.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public abstract class UltraLicenseBaseAttribute : Attribute
	{
		protected UltraLicenseBaseAttribute(string componentName)
		{
		}

		public abstract UltraProductInfoBase[] GetLicensedWithProducts();
	}
}

namespace Infragistics.Shared.Serialization
{
	/// <summary>What a component is told about its code-dom serialization.</summary>
	public class CodeDomSerializationInfo
	{
		public IDesignerSerializationManager Manager;
		public object Value;
		public object Result;
	}

	public interface ICodeDomSerializable
	{
		void AfterDeserialize(IDesignerSerializationManager manager);
		void BeforeSerialize(CodeDomSerializationInfo serializationInfo);
		void AfterSerialize(CodeDomSerializationInfo serializationInfo);
	}

	public interface ICodeDomSerializableEX
	{
		void AfterDeserializationCompleted(IDesignerSerializationManager manager);
		void AfterSerializationCompleted(IDesignerSerializationManager manager);
	}

	/// <summary>Serializes a component with the standard component serializer, telling it before and after.</summary>
	public class UltraCodeDomSerializer : CodeDomSerializer
	{
		private static CodeDomSerializer BaseSerializer(IDesignerSerializationManager manager)
		{
			return (CodeDomSerializer)manager.GetSerializer(typeof(Component), typeof(CodeDomSerializer));
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			CodeDomSerializationInfo info = new CodeDomSerializationInfo();
			info.Manager = manager;
			info.Value = value;
			ICodeDomSerializable s = value as ICodeDomSerializable;
			if (s != null) s.BeforeSerialize(info);
			info.Result = BaseSerializer(manager).Serialize(manager, value);
			if (s != null) s.AfterSerialize(info);
			if (value is ICodeDomSerializableEX) ((ICodeDomSerializableEX)value).AfterSerializationCompleted(manager);
			return info.Result;
		}

		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
		{
			object result = BaseSerializer(manager).Deserialize(manager, codeObject);
			if (result is ICodeDomSerializable) ((ICodeDomSerializable)result).AfterDeserialize(manager);
			if (result is ICodeDomSerializableEX) ((ICodeDomSerializableEX)result).AfterDeserializationCompleted(manager);
			return result;
		}
	}
}

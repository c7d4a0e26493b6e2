using System.Runtime.Serialization;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// A validation error of a payroll submission or payroll check response.
    /// </summary>
    [DataContract]
    public class PayrollError : IError
    {
        [DataMember(Name="code", EmitDefaultValue=false)]
        public string Code { get; set; }

        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(Name="path", EmitDefaultValue=false)]
        public string Path { get; set; }
    }

    /// <summary>
    /// A validation error of a payroll return (period) lookup.
    /// </summary>
    [DataContract]
    public class PayrollReturnError : IError
    {
        [DataMember(Name="code", EmitDefaultValue=false)]
        public string Code { get; set; }

        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(Name="path", EmitDefaultValue=false)]
        public string Path { get; set; }
    }

    /// <summary>
    /// A validation error of an RPN lookup or new RPN request.
    /// </summary>
    [DataContract]
    public class RPNError : IError
    {
        [DataMember(Name="code", EmitDefaultValue=false)]
        public string Code { get; set; }

        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(Name="path", EmitDefaultValue=false)]
        public string Path { get; set; }
    }

    /// <summary>
    /// A validation warning of a payroll submission; it has the shape of an error.
    /// </summary>
    [DataContract]
    public class Warning : IError
    {
        [DataMember(Name="code", EmitDefaultValue=false)]
        public string Code { get; set; }

        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(Name="path", EmitDefaultValue=false)]
        public string Path { get; set; }
    }

    /// <summary>
    /// A USC rate band of an RPN, ordered by Index.
    /// </summary>
    [DataContract]
    public class USCRate
    {
        [DataMember(Name="index", EmitDefaultValue=false)]
        public int? Index { get; set; }
    }
}

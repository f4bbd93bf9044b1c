/*
 * Holds one public string field set to a fixed literal value.
 */
namespace BrineTra
{
    class Memo
    {
        public string memo = @"pTK>Lcx:""MRZ3&t$Ms2a<M9`m;G{zksq|TV$PLn.bc(PwsNxyCK5=W8dzozUW@gy~^kkx*zBF5/7huP'(ybxa}680;Q^1T^3>Wu(";


    }
}

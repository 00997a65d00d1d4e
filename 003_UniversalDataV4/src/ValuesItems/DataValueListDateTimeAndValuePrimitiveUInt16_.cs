using Constants= UniversalDataV4.Constants.ConstantTypes;

namespace UniversalDataV4.ValuesItems
{
}

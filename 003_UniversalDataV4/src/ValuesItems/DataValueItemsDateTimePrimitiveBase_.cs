namespace UniversalDataV4.ValuesItems
{
}

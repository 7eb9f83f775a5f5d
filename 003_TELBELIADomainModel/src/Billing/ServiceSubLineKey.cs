/*
 * Declares a three-value sub-type enum and a value-type key made of date, provider, Medicaid
 * string and sub-type.
 */
using System;

namespace TELBELIA.DomainModel.Billing
{
    public enum PCSSubType
    {
        Auto = 0,
        PSS = 1,
        EPSS = 2
    }

    public struct ServiceSubLineKey
    {
        public DateTime Date;
        public string Provider;
        public string Medicaid;
        public ServiceSubType SubType;
    }
}

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    /// <summary>
    /// Return result of Add Client dialog form
    /// </summary>
    public enum AddClientDialogResult
    {
        /// <summary>
        /// Values are implicit and run in declaration order from None = 0. Inserting or reordering
        /// a member renumbers every member after it, which changes any stored or compared integer.
        /// </summary>
        None,   // default state, empty for firts time

        #region Client is found
        MultiplyLocalClientsFound, 		// multiple clients are found localy. User must select one or create new local
        SingleLocalClientFound, 		// a single local client is found. User ust select new one or create new one
        MultiplyRemoteClientsFound, 	// multiple clients are found remotely, but it not so important at this time 
        NewInformationFoundRemotely,	// a single client remotely is found. Ask User if he want to up date local
                                        // of create new one
        #endregion

        #region Client is NOT found
        SingleRemoteClientFound, 	// if returned client is not null, create a new client with this template
        ClientNotFound, 			// return null, means not found anywhere.
        MedicaidIsWrong,				// at least ask why? disable date 
        SSNIsWrong,						// at least ask why? disable date
        #endregion

        NeedSearchCriteria			// not enough information to search
        ,
        AnotherMedicaidOrSSNFound //Client with specified SSN or Social Number is found 
        ,

        CreateNewClient			// create new client from scracth
        ,
        LocalClientCreated			// LocalClient was created successful
    }
}
